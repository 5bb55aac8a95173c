// Stand-in for the maker's own framework WPFFramework (no registry serves it): only the members E_Product calls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace WPFFramework.GUI
{
    /// <summary>
    /// 主题帮助类. The themes are the dictionaries Theme0 and Theme1 of this assembly.
    /// </summary>
    public static class HTheme
    {
        /// <summary>
        /// Whether theme names shown in lists take access keys; no list here reads it.
        /// </summary>
        public static bool ThemeListUsesAccessKeys { get; set; }

        /// <summary>
        /// Every control takes its look from the application's resources, so once the theme stands in
        /// them there is no one else to tell.
        /// </summary>
        public static void InvokeSwitchedTheme(ResourceDictionary theme)
        {
        }
    }
}

namespace WPFFramework.GUI.Controls
{
    /// <summary>
    /// 忙碌指示器: while IsBusy, BusyContent covers the content and the content is disabled.
    /// </summary>
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false));

        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register("BusyContent", typeof(object), typeof(BusyIndicator), new PropertyMetadata(null));

        static BusyIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BusyIndicator), new FrameworkPropertyMetadata(typeof(BusyIndicator)));
        }

        public bool IsBusy
        {
            get => (bool)this.GetValue(IsBusyProperty);
            set => this.SetValue(IsBusyProperty, value);
        }

        public object BusyContent
        {
            get => this.GetValue(BusyContentProperty);
            set => this.SetValue(BusyContentProperty, value);
        }
    }

    /// <summary>
    /// 数字增减框: a text box with up and down buttons.
    /// </summary>
    public class NumericUpDown : UserControl
    {
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NumericUpDown));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(int), typeof(NumericUpDown), new FrameworkPropertyMetadata(0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((NumericUpDown)d).RaiseEvent(new RoutedEventArgs(ValueChangedEvent))));

        private readonly TextBox _Text = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };

        public NumericUpDown()
        {
            this._Text.SetBinding(TextBox.TextProperty, new Binding("Value") { Source = this, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            RepeatButton up = new RepeatButton { Content = "▲", FontSize = 7 };
            up.Click += (sender, e) => this.Value++;
            RepeatButton down = new RepeatButton { Content = "▼", FontSize = 7 };
            down.Click += (sender, e) => this.Value--;
            UniformGrid buttons = new UniformGrid { Columns = 1 };
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel.SetDock(buttons, Dock.Right);
            this.Content = new DockPanel { Children = { buttons, this._Text } };
            // Focus handed to the control goes on to its text box.
            this.Focusable = true;
        }

        public event RoutedEventHandler ValueChanged
        {
            add => this.AddHandler(ValueChangedEvent, value);
            remove => this.RemoveHandler(ValueChangedEvent, value);
        }

        public int Value
        {
            get => (int)this.GetValue(ValueProperty);
            set => this.SetValue(ValueProperty, value);
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this)
            {
                this._Text.Focus();
            }
        }
    }
}
