// Stand-in for the maker's own framework WPFFramework (no registry serves it): only the members E_Product calls.
// These are the registration and licence dialogs: plain stand-ins that accept no key.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WPFFramework.BizComponents.Dialogs
{
    /// <summary>
    /// Base of the two dialogs: a column of texts with a link and a row of buttons.
    /// </summary>
    public abstract class StandInDialog : Window
    {
        protected readonly StackPanel Body = new StackPanel { Margin = new Thickness(10) };
        protected readonly TextBlock PricePolicyText = new TextBlock { Margin = new Thickness(0, 5, 0, 5) };

        protected StandInDialog(string title)
        {
            this.Title = title;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Content = this.Body;
        }

        public string PricePolicy
        {
            get => this.PricePolicyText.Text;
            set => this.PricePolicyText.Text = value;
        }

        protected void AddLink(string text, Func<string> url)
        {
            Hyperlink link = new Hyperlink(new Run(text));
            link.Click += (sender, e) => HApp.TryOpenURL(url());
            this.Body.Children.Add(new TextBlock(link) { Margin = new Thickness(0, 0, 0, 5) });
        }

        protected Button[] AddButtons(params string[] texts)
        {
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            this.Body.Children.Add(row);
            Button[] buttons = Array.ConvertAll(texts, text => new Button { Content = text, MinWidth = 75, Margin = new Thickness(5, 0, 0, 0) });
            foreach (Button button in buttons)
            {
                row.Children.Add(button);
            }
            return buttons;
        }
    }

    /// <summary>
    /// 欢迎对话框. Returns true when the user goes on; UserProfile and Deadline stay null (unregistered).
    /// </summary>
    public class WelcomeDialog : StandInDialog
    {
        private readonly Image _Picture = new Image { Stretch = Stretch.None };

        public WelcomeDialog()
            : base("欢迎")
        {
            this.Body.Children.Add(this._Picture);
            this.Body.Children.Add(this.PricePolicyText);
            this.AddLink("检查更新", () => this.CheckUpdateURL);
            Button[] buttons = this.AddButtons("继续", "取消");
            buttons[0].Click += (sender, e) => this.DialogResult = true;
            buttons[1].IsCancel = true;
        }

        public ImageSource WelcomePictureSource
        {
            get => this._Picture.Source;
            set => this._Picture.Source = value;
        }

        public string CheckUpdateURL { get; set; }

        public string CipherUserProfile { get; set; }

        public UserProfile UserProfile { get; private set; }

        public DateTime? Deadline { get; private set; }
    }

    /// <summary>
    /// 验证注册对话框. Shows its texts and never returns true.
    /// </summary>
    public class ValidateRegistrationDlg : StandInDialog
    {
        private readonly TextBlock _Email = new TextBlock();
        private UserProfile _UserProfile;

        public ValidateRegistrationDlg()
            : base("注册")
        {
            this.Body.Children.Add(this._Email);
            this.Body.Children.Add(this.PricePolicyText);
            this.Body.Children.Add(new TextBlock { Text = "此版本不能注册。", Margin = new Thickness(0, 0, 0, 5) });
            this.AddLink("产品主页", () => this.ProductPageURL);
            this.AddButtons("关闭")[0].IsCancel = true;
        }

        public UserProfile UserProfile
        {
            get => this._UserProfile;
            set
            {
                this._UserProfile = value;
                this._Email.Text = "邮箱：" + value?.EmailAddress;
            }
        }

        public string ProductPageURL { get; set; }

        public DateTime? Deadline { get; private set; }
    }
}
