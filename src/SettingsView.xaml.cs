/*
 * Code-behind for the settings panel. It takes its view model from DataContext once loaded. Its
 * buy links open a registration dialog pre-filled with the user's email. When the dialog is
 * confirmed, the returned deadline goes into the Deadline dependency property and the encrypted
 * user profile is written to the executable's configuration file.
 */
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WPFFramework.BizComponents;
using WPFFramework.BizComponents.Dialogs;
using WPFFramework.GUI;
using WPFFramework.Windows.Base;

namespace E_Product
{
    /// <summary>
    /// 设置用户控件
    /// </summary>
    public partial class SettingsView : UserControl
    {
        #region 依赖属性
        /// <summary>
        /// 截止日期依赖属性
        /// </summary>
        public static readonly DependencyProperty DeadlineProperty =
            DependencyProperty.Register("Deadline", typeof(DateTime?), typeof(SettingsView), new PropertyMetadata(null));
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SettingsView()
        {
            // Set before InitializeComponent so the value is in effect while the markup builds the
            // controls.
            HTheme.ThemeListUsesAccessKeys = false;

            this.InitializeComponent();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 用户邮箱
        /// </summary>
        public string UserEmail { get; set; }

        /// <summary>
        /// 截止日期
        /// </summary>
        public DateTime? Deadline
        {
            // Deadline is backed by a dependency property with a null default, so it can be bound
            // and stays empty until a registration is confirmed.
            get => (DateTime?)this.GetValue(DeadlineProperty);
            set => this.SetValue(DeadlineProperty, value);
        }

        private SettingsViewModel ViewModel { get; set; }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes this handler run only once, even if the control is
            // unloaded and loaded again.
            this.Loaded -= this.UserControl_Loaded;

            this.ViewModel = DataContext as SettingsViewModel;
        }
        private void hplBuy_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink hpl = (Hyperlink)sender;

            // The link's first inline is cast to a Run, and its text is read as the pay type.
            string payType = ((Run)hpl.Inlines.FirstInline).Text;

            App app = Application.Current as App;

            // The dialog is owned by the main window so it stays in front of it. The user's email
            // is pre-filled from UserEmail.
            ValidateRegistrationDlg dlg = new ValidateRegistrationDlg
            {
                Owner = app.MainWindow,
                PricePolicy = "目前两种价格分别为：1月/1角；1年/10元。",
                UserProfile = new UserProfile
                {
                    EmailAddress = this.UserEmail,
                },
                ProductPageURL = "https://www.onlinedown.net/soft/10131142.htm",
            };

            // A cancelled dialog changes nothing.
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                this.Deadline = dlg.Deadline;

                string userProfile = HSSL.EncryptModel(dlg.UserProfile);

                //保存验证文件
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // The UserProfile key must already exist in appSettings, because the indexer
                // returns null for a missing key and setting Value would then throw.
                config.AppSettings.Settings["UserProfile"].Value = userProfile;
                // Modified mode writes only the settings that changed back to the executable's
                // configuration file.
                config.Save(ConfigurationSaveMode.Modified);
            }
        }
    }
}
