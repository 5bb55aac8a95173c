/*
 * Once loaded, gives the view model a delegate that focuses the nudToPage control, and revalidates
 * the page range whenever it changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace E_Product
{
  public partial class DeletePagesView : UserControl
  {
    public DeletePagesView()
    {
      InitializeComponent();
    }

    private DeletePagesViewModel ViewModel { get; set; }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // Unsubscribing makes this handoff run only once.
      Loaded -= UserControl_Loaded;
      ViewModel = DataContext as DeletePagesViewModel;
      ViewModel.FocusNudToPage = new Func<bool>(nudToPage.Focus);
    }

    private void PageRange_ValueChanged(object sender, RoutedEventArgs e)
    {
      bgPageRange.ValidateWithoutUpdate();
    }
  }
}
