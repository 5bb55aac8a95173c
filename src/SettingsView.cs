using WPFFramework.Windows.Base;

namespace E_Product
{
    /// <summary>
    /// 设置用户控件
    /// </summary>
    public partial class SettingsView
    {
    }
}
