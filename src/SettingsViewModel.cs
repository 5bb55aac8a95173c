/*
 * View model for the settings screen. Its AppTheme property reads and writes the application
 * settings store directly, without a backing field, and re-applies the theme through the running
 * App whenever the value changes.
 */
using System.ComponentModel;
using WPFFramework.Windows.Base;

namespace E_Product
{
    /// <summary>
    /// 设置界面视图模型
    /// </summary>
    public class SettingsViewModel : ViewModelBase
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SettingsViewModel() : base()
        {
            this.PropertyChanged += this.SettingsViewModel_PropertyChanged;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 主题
        /// </summary>
        public string AppTheme
        {
            get => Properties.Settings.Default.AppTheme;

            set
            {
                // Only a real change writes the setting and raises the notification, so selecting
                // the current theme again does not re-apply it.
                if (Properties.Settings.Default.AppTheme != value)
                {
                    Properties.Settings.Default.AppTheme = value;

                    this.OnPropertyChanged("AppTheme");
                }
            }
        }
        #endregion

        private void SettingsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "AppTheme":
                    // Application.Current must be this program's App; otherwise the cast yields
                    // null and the call throws.
                    App app = System.Windows.Application.Current as App;
                    app.ApplyTheme();
                    break;
            }
        }
    }
}
