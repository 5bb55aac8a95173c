// Stand-in for the maker's own framework WPFFramework (no registry serves it): only the members E_Product calls.
using System;
using System.Configuration;
using System.Configuration.Install;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using WPFFramework.Windows.Base;
using Forms = System.Windows.Forms;

namespace WPFFramework.BizComponents
{
    /// <summary>
    /// 程序集特性
    /// </summary>
    public static class HAssembly
    {
        public static string Title { get; private set; }

        public static string Version { get; private set; }

        /// <summary>
        /// Reads the title and version of the assembly that calls it (App and the installer hooks in E_Product),
        /// not the entry assembly, which is installutil or absent when installing; not inlined so that the caller stays the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitAttributes()
        {
            Assembly assembly = Assembly.GetCallingAssembly();
            Title = assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? assembly.GetName().Name;
            Version = assembly.GetName().Version.ToString();
        }
    }

    /// <summary>
    /// 应用程序帮助类
    /// </summary>
    public static class HApp
    {
        /// <summary>
        /// Expiry check: true while today is not past the deadline.
        /// </summary>
        public static bool CheckDeadline(DateTime deadline) => DateTime.Today <= deadline.Date;

        /// <summary>
        /// Writes the user profile into appSettings of the executable's own config file.
        /// </summary>
        public static void SaveConfig(string userProfile)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["UserProfile"].Value = userProfile;
            config.Save(ConfigurationSaveMode.Modified);
        }

        public static void HandleApplicationFinalException(DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, HAssembly.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            e.Handled = true;
        }

        /// <summary>
        /// Opens the URL through the shell; false when that fails.
        /// </summary>
        public static bool TryOpenURL(string url)
        {
            try
            {
                Process.Start(url);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Window menu, here a context menu of the window, with one common item that opens the product page.
    /// </summary>
    public class HSystemMenu
    {
        private readonly Window _Window;
        private readonly ContextMenu _Menu = new ContextMenu();

        private HSystemMenu(Window window)
        {
            this._Window = window;
            window.ContextMenu = this._Menu;
        }

        /// <summary>
        /// Raised with the clicked item's header as sender.
        /// </summary>
        public event EventHandler<DupleEventArgs<Window, object>> OnFireMenuItem;

        public static HSystemMenu AppendCommonSystemMenuItems(Window window, string url)
        {
            HSystemMenu menu = new HSystemMenu(window);
            MenuItem homePage = new MenuItem { Header = "访问主页" };
            homePage.Click += (sender, e) => HApp.TryOpenURL(url);
            menu._Menu.Items.Add(homePage);
            return menu;
        }

        public void AppendMenuItem(string header)
        {
            MenuItem item = new MenuItem { Header = header };
            item.Click += (sender, e) => this.OnFireMenuItem?.Invoke(header, new DupleEventArgs<Window, object>(this._Window, item));
            this._Menu.Items.Add(item);
        }
    }

    /// <summary>
    /// 系统托盘图标
    /// </summary>
    public static class HSystemTrayIcon
    {
        public static void InstallTrayIconContextMenu(string tipText, string menuText)
        {
            Forms.NotifyIcon icon = new Forms.NotifyIcon
            {
                Icon = System.Drawing.SystemIcons.Application,
                Text = tipText,
                ContextMenuStrip = new Forms.ContextMenuStrip(),
                Visible = true,
            };
            icon.ContextMenuStrip.Items.Add(menuText).Enabled = false;
            Application.Current.Exit += (sender, e) => icon.Dispose();
        }
    }

    /// <summary>
    /// Single-instance helper. Nothing in the stand-in takes the mutex, so there is nothing to release.
    /// </summary>
    public static class HSIA
    {
        public static void DisposeMutex()
        {
        }
    }

    /// <summary>
    /// Licence side, a plain stand-in with no cipher: no key is ever accepted, so nothing real reaches here.
    /// </summary>
    public static class HSSL
    {
        public static string EncryptModel(UserProfile model) => model.EmailAddress;
    }

    /// <summary>
    /// 用户资料
    /// </summary>
    public class UserProfile
    {
        public string EmailAddress { get; set; }
    }

    /// <summary>
    /// Installer base of the program's ProjectInstaller.
    /// </summary>
    public class ProjectInstaller : Installer
    {
    }
}
