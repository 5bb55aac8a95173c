/*
 * Hosts the tab strip wpTabItems. Each of its ToggleButtons carries its page UserControl in Tag,
 * and the window keeps one button checked with its page visible. The last checked index is
 * restored on first activation. It is saved on unload or through SaveSettings, which App also
 * calls when the session ends. A system menu entry clears the stored user profile and closes the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


using WPFFramework.BizComponents;
using WPFFramework.GUI;
using WPFFramework.Windows.Base;

namespace E_Product
{
   /// <summary>
   /// MainWindow.xaml 的交互逻辑
   /// </summary>
   public partial class MainWindow : Window
   {
      public MainWindow()
      {
         InitializeComponent();
      }

      /// <summary>
      /// 软件到期的日期
      /// </summary>
      public DateTime? Deadline { get; set; }

      #region 系统菜单函数
      private void Window_Loaded(object sender, RoutedEventArgs e)
      {
         var menu = HSystemMenu.AppendCommonSystemMenuItems(this, App.cProductPageURL);
         menu.AppendMenuItem("取消注册");
         menu.OnFireMenuItem += new EventHandler<DupleEventArgs<Window, Object>>(SystemMenu_OnFireMenuItem);

         // 设置标题。
         Title = HAssembly.Title + " v" + HAssembly.Version;
      }

      private void Window_Activated(object sender, EventArgs e)
      {
         // Unsubscribing makes the tab restore run only on the first activation. LastTabIndex must
         // be a valid child index.
         Activated -= Window_Activated;

         var toggle = this.wpTabItems.Children[Properties.Settings.Default.LastTabIndex] as ToggleButton;
         toggle.IsChecked = true;
         (toggle.Tag as UserControl).Visibility = Visibility.Visible;
      }

      private void SystemMenu_OnFireMenuItem(object sender, DupleEventArgs<Window, object> args)
      {
         // The sender is the header text of the chosen menu item.
         string itemHeader = (string)sender;

         if (itemHeader == "取消注册")
         {
            if (MessageBox.Show("你确定要取消注册吗？取消后会退出程序，但可以重新注册。", itemHeader, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
               return;

            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Clearing UserProfile in the exe config means the next startup hands the welcome
            // dialog an empty profile.
            config.AppSettings.Settings["UserProfile"].Value = null;
            config.Save(ConfigurationSaveMode.Modified);

            this.Close();
         }
      }
      #endregion

      /// <summary>
      /// 保存选项卡的索引。
      /// </summary>
      public void SaveSettings()
      {
         // The index of the first checked toggle is stored. If none is checked, the previous
         // LastTabIndex is kept, and Save persists it either way.
         for (byte i = 0; i != this.wpTabItems.Children.Count; i++)
         {
            var child = this.wpTabItems.Children[i] as ToggleButton;
            if (child.IsChecked.GetValueOrDefault())
            {
               Properties.Settings.Default.LastTabIndex = i;
               break;
            }
         }
         Properties.Settings.Default.Save();
      }

      private void Window_Unloaded(object sender, RoutedEventArgs e)
      {
         SaveSettings();
         // Closing the main window ends the whole application after the tab index is saved.
         Application.Current.Shutdown();
      }

      private void ToggleButton_Click(object sender, RoutedEventArgs e)
      {
         ToggleButton toggle = (ToggleButton)sender;
         // A ToggleButton flips IsChecked before Click, so false means the active tab was clicked
         // again. Re-checking it keeps one tab selected.
         if (toggle.IsChecked.Value == false)
         {
            toggle.IsChecked = true;
            return;
         }

         // Every other tab is unchecked and its page collapsed, so only the clicked page shows.
         foreach (ToggleButton child in this.wpTabItems.Children)
         {
            if (child == toggle)
               continue;

            child.IsChecked = false;
            (child.Tag as UserControl).Visibility = Visibility.Collapsed;
         }
         (toggle.Tag as UserControl).Visibility = Visibility.Visible;
      }
   }
}
