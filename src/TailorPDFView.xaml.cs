/*
 * On each page-range change, runs the bgPageRange group's validation rules while leaving bound
 * source values untouched.
 */
using System.Windows;
using System.Windows.Controls;

namespace E_Product
{
  public partial class TailorPDFView : UserControl
  {
    public TailorPDFView()
    {
      InitializeComponent();
    }

    private void PageRange_ValueChanged(object sender, RoutedEventArgs e)
    {
      bgPageRange.ValidateWithoutUpdate();
    }
  }
}
