/*
 * Starts and ends the application. Startup checks a deadline, handles a /wait relaunch mode and
 * applies the theme. It then shows the welcome dialog, and only after that creates and shows the
 * main window, passing it the user's email and deadline. The profile string read from app settings
 * goes to the dialog and is written back only if the dialog changed it. The exit,
 * unhandled-exception and session-ending handlers release a mutex, choose an exit code and save
 * the main window's tab index.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Runtime;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;

using WPFFramework.BizComponents;
using WPFFramework.BizComponents.Dialogs;
using WPFFramework.GUI;

namespace E_Product
{
   /// <summary>
   /// App.xaml 的交互逻辑
   /// </summary>
   public partial class App : Application
   {
      public static readonly DateTime cDeadline = new DateTime(2026, 12, 31); // 格式为：年-月-日

      public const string cProductPageURL = "https://www.onlinedown.net/soft/10131142.htm";
      public const string cPricePolicy = "目前两种价格分别为：1月/1角；1年/10元。";

      #region 启动与结束
      private void Application_Startup(object sender, StartupEventArgs e)
      {
         HAssembly.InitAttributes();
         // A failed deadline check ends the app with exit code 1 before any theme or window is
         // created.
         if (!HApp.CheckDeadline(cDeadline))
         {
            Shutdown(1);
            return;
         }

         string[] cmdLines = Environment.GetCommandLineArgs();
         // In relaunch mode the arguments are the exe path, /wait, a delay in milliseconds and an
         // optional target. For example, /wait 2000 D:\Data\ sleeps 2000 ms, opens the folder
         // maximized because of the trailing backslash, and exits. Without a target, normal
         // startup continues after the wait. A non-numeric delay skips the sleep.
         if (cmdLines.Length >= 3 && cmdLines[1] == "/wait")
         {
            if(int.TryParse(cmdLines[2], out int waitingTime))
               Thread.Sleep(waitingTime);
            if (cmdLines.Length > 3)
            {
                string fileName = cmdLines[3];
                ProcessStartInfo startInfo = new ProcessStartInfo(fileName);
                if(fileName.EndsWith("\\") )
                    startInfo.WindowStyle = ProcessWindowStyle.Maximized;
                Process.Start(startInfo);
                Shutdown(1);
                return;
            }
         }

         ApplyTheme();
         // A missing setting becomes an empty string, so the later comparison with the dialog's
         // value still works.
         var userProfile = ConfigurationManager.AppSettings["UserProfile"] ?? string.Empty;

         WelcomeDialog welcomeDialog = new WelcomeDialog();
         welcomeDialog.WelcomePictureSource = new BitmapImage(new Uri("/pictures/Welcome.png", UriKind.Relative));// 将图片资源的生成动作设置为“资源”
         welcomeDialog.CheckUpdateURL = cProductPageURL;
         welcomeDialog.PricePolicy = cPricePolicy;
         welcomeDialog.CipherUserProfile = userProfile;

         if (welcomeDialog.ShowDialog() == true)
         {
            if (userProfile != welcomeDialog.CipherUserProfile)
               HApp.SaveConfig(welcomeDialog.CipherUserProfile);

            MainWindow mainForm = new MainWindow();
            this.MainWindow = mainForm;
            // Without a profile, a placeholder email and a DEBUG tray label are used instead.
            if (welcomeDialog.UserProfile != null)
            {
               mainForm.settingsView.UserEmail = welcomeDialog.UserProfile.EmailAddress;
               mainForm.settingsView.Deadline = welcomeDialog.Deadline;
               HSystemTrayIcon.InstallTrayIconContextMenu(welcomeDialog.UserProfile.EmailAddress, welcomeDialog.UserProfile.EmailAddress);
            }
            else
            {
               mainForm.settingsView.UserEmail = "user@mail.example";
               HSystemTrayIcon.InstallTrayIconContextMenu("user@mail.example", "DEBUG");
            }
            this.MainWindow.Show();
            this.MainWindow.Activate();
         }
         else
            Shutdown(1);
      }

      private void Application_Exit(object sender, ExitEventArgs e)
      {
         HSIA.DisposeMutex();
      }

      private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
      {
         HApp.HandleApplicationFinalException(e);

         // Exit code 2 is used only when the failure happens before a main window was assigned.
         if (MainWindow == null)
            Shutdown(2);
      }

      private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
      {
         // Only logoff and system shutdown save the tab index here.
         if (e.ReasonSessionEnding == ReasonSessionEnding.Logoff || e.ReasonSessionEnding == ReasonSessionEnding.Shutdown)
         {
            if (MainWindow != null)
               (MainWindow as MainWindow).SaveSettings();
         }
      }
      #endregion

      #region 主题
      /// <summary>
      /// 应用主题
      /// </summary>
      public void ApplyTheme()
      {
         try
         {
            // The AppTheme setting names a type in the WPFFramework.GUI assembly. Index 1 of the
            // merged dictionaries is the theme slot, so the app resources must hold at least two
            // dictionaries or the indexer throws.
            ResourceDictionary rd = (ResourceDictionary)AppDomain.CurrentDomain.CreateInstanceAndUnwrap("WPFFramework.GUI", E_Product.Properties.Settings.Default.AppTheme);
            if (Resources.MergedDictionaries[1] == rd)
               return;
            (rd as System.Windows.Markup.IComponentConnector).InitializeComponent();
            Resources.MergedDictionaries[1] = rd;
          }
         catch (TypeLoadException ex)
         {
            MessageBox.Show(ex.Message, HAssembly.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            // The setting falls back to Theme0 for later runs, while slot 1 keeps its current
            // dictionary.
            E_Product.Properties.Settings.Default.AppTheme = "Theme0";
         }
         HTheme.InvokeSwitchedTheme(Resources.MergedDictionaries[1]);
      }
      #endregion
   }
}
