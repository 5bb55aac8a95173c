/*
 * On the first Loaded event, takes the TidyReferencesViewModel from DataContext and hands it
 * delegates. These focus the input box, and focus and select all of the output box, so the view
 * model drives those controls without referencing them.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using WPFFramework.BizComponents;
using WPFFramework.GUI;

namespace E_Product
{
   /// <summary>
   /// TidyReferencesView.xaml 的交互逻辑
   /// </summary>
   public partial class TidyReferencesView : UserControl
   {
      public TidyReferencesView()
      {
         InitializeComponent();
      }

      private TidyReferencesViewModel ViewModel
      {
         get;

         set;
      }

      private void UserControl_Loaded(object sender, RoutedEventArgs e)
      {
         // Loaded can fire again when the control re-enters the tree. DataContext must already be
         // a TidyReferencesViewModel, or the next lines throw.
         Loaded -= UserControl_Loaded;

         ViewModel = DataContext as TidyReferencesViewModel;
         ViewModel.FocusTxtInput = new Func<bool>(txtInput.Focus);
         ViewModel.SelectAllTxtOutput = delegate()
         {
            txtOutput.Focus();
            txtOutput.SelectAll();
         };
      }
   }
}
