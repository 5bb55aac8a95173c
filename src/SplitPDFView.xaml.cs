/*
 * WPF user control code-behind whose constructor only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using WPFFramework.BizComponents;
using WPFFramework.GUI;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace E_Product
{
    public partial class SplitPDFView : UserControl
    {
        public SplitPDFView()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
