/*
 * A notifying item describing one file to merge: its path and its position in the merge order.
 * Each setter raises a change notification only when the value actually differs.
 */
using WPFFramework.Windows.Base;

namespace E_Product
{
    /// <summary>
    /// 源文件模型
    /// </summary>
    public class SourceFileModel : ViewModelBase
    {
        #region 字段
        /// <summary>
        /// Being a ushort, the order number is limited to the range 0 to 65535.
        /// </summary>
        private ushort _OrderNo; //合并顺序号
        private string _FilePath; //源文件路径
        #endregion

        #region 属性
        /// <summary>
        /// 合并顺序号
        /// </summary>
        public ushort OrderNo
        {
            get
            {
                return _OrderNo;
            }
            set
            {
                // Skipping equal values avoids needless refreshes of bound list items.
                if (_OrderNo != value)
                {
                    _OrderNo = value;
                    this.OnPropertyChanged("OrderNo");
                }
            }
        }

        /// <summary>
        /// 源文件路径
        /// </summary>
        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                // The comparison is ordinal, so a path that differs only in letter case counts as
                // a change.
                if (_FilePath != value)
                {
                    _FilePath = value;
                    this.OnPropertyChanged("FilePath");
                }
            }
        }
        #endregion
    }
}
