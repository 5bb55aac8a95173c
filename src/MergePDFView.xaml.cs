/*
 * Code-behind for a list of files to merge. Double-clicking an entry opens the file or shows where
 * it is, and a selection change makes the view model re-evaluate its move, modify and remove
 * commands.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Diagnostics;

namespace E_Product
{
    /// <summary>
    /// 合并文档视图
    /// </summary>
    public partial class MergePDFView : UserControl
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MergePDFView()
        {
            this.InitializeComponent();

            // DataContext must already be a MergePDFViewModel once InitializeComponent has run;
            // otherwise ViewModel is null and the selection handler throws.
            this.ViewModel = DataContext as MergePDFViewModel;
        }
        #endregion

        #region 属性
        private MergePDFViewModel ViewModel { get; set; }
        #endregion

        private void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The handler is attached to a Label in the item template, whose DataContext is the
            // bound SourceFileModel.
            Label lbl = (Label)sender;

            SourceFileModel model = (SourceFileModel)lbl.DataContext;

            // A left double-click opens the file with its associated application; any other button
            // shows its location instead.
            if (e.ChangedButton == MouseButton.Left)
            {
                if (File.Exists(model.FilePath))
                {
                    Process.Start(model.FilePath);
                }
                else
                {
                    MessageBox.Show("文件不存在！", "打开源文件", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                if (File.Exists(model.FilePath))
                {
                    // The /select switch opens Explorer with the file highlighted. The quotes keep
                    // a path with spaces as one argument, e.g. /select,"C:\my docs\a.pdf".
                    Process.Start("explorer.exe", "/select,\"" + model.FilePath + "\"");
                }
                else
                {
                    // If the file is gone, the code falls back to opening its folder when that
                    // folder still exists.
                    string targetFolder = Path.GetDirectoryName(model.FilePath);

                    if (Directory.Exists(targetFolder))
                    {
                        Process.Start(targetFolder);
                    }
                    else
                    {
                        MessageBox.Show("文件夹不存在！", "打开源文件所在目录", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
        }

        private void lsbSourceFiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //绑定失效，直接使用方法
            this.ViewModel.MoveUpCommand.InvalidateCanExecute(false);
            this.ViewModel.MoveDownCommand.InvalidateCanExecute(false);
            this.ViewModel.ModifySourceFileCommand.InvalidateCanExecute(false);
            this.ViewModel.RemoveSourceFilesCommand.InvalidateCanExecute(true);
        }
    }
}
