/*
 * Removes an inclusive range of pages from a PDF by copying every other page, in order, into a new
 * document saved at the target path. FromPage and ToPage, together with the source and target
 * paths from the base class, drive the command's can-execute check, and the property-changed
 * override re-evaluates it whenever any of the four changes. The copy runs inside Task.Run while
 * IsBusy and BusyText are set. If ToPage exceeds the source page count, it warns, asks the view to
 * focus the end-page control through FocusNudToPage, and writes nothing.
 */
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace E_Product
{
    public class DeletePagesViewModel : CommonBizViewModelBase
    {
        #region 依赖属性
        /// <summary>
        /// Page numbers are 1-based, and both ends are inclusive, so with both defaults at 1 only
        /// the first page is selected.
        /// </summary>
        private ushort _FromPage = 1;
        /// <summary>
        /// 起始页码（含）
        /// </summary>
        public ushort FromPage
        {
            get => _FromPage; set
            {
                if (_FromPage != value)
                {
                    _FromPage = value;
                    this.OnPropertyChanged();
                }
            }
        }

        private ushort _ToPage = 1;
        /// <summary>
        /// 终止页码（含）
        /// </summary>
        public ushort ToPage
        {
            get => _ToPage; set
            {
                if (_ToPage != value)
                {
                    _ToPage = value;
                    this.OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// 终止页码控件获取焦点
        /// </summary>
        public Func<bool> FocusNudToPage
        {
            // Supplied by the view and possibly null, in which case the focus request after a
            // range error is skipped.
            get; set;
        }
        #endregion

        #region 命令
        protected override void SetupCommands()
        {
            base.SetupCommands();

            this.DeletePagesCommand = new WPFFramework.Windows.Base.RelayAsyncCommand(DeletePagesCommand_Execute, DeletePagesCommand_CanExecute);
        }
        /// <summary>
        /// 删除页面
        /// </summary>
        public WPFFramework.Windows.Base.RelayAsyncCommand DeletePagesCommand
        {
            get; private set;
        }
        /// <summary>
        /// Enabled only when the source exists, a target is set and the range is not reversed; the
        /// upper bound is checked against the real page count only at execution, once the PDF is
        /// open.
        /// </summary>
        private bool DeletePagesCommand_CanExecute(object parameter) => System.IO.File.Exists(this.SourceFilePath) && !string.IsNullOrEmpty(this.TargetFilePath) && this.FromPage <= this.ToPage;

        private async Task DeletePagesCommand_Execute(object parameter)
        {
            this.IsBusy = true;
            this.BusyText = "正在删除页面";
            try
            {
                bool deleted = await Task.Run(async () =>
                {
                    // Import mode is what allows its pages to be added to the separate PdfDocument
                    // built below.
                    using (PdfDocument sourceDocument = PdfReader.Open(this.SourceFilePath, PdfDocumentOpenMode.Import))
                    {
                        if (this.ToPage > sourceDocument.PageCount)
                        {
                            _ = MessageBox.Show("终止页码不能大于源文件总页数！", "删除页面", MessageBoxButton.OK, MessageBoxImage.Warning);
                            // This code runs inside Task.Run, so the focus callback is sent to the
                            // UI dispatcher instead of being called directly.
                            await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                this.FocusNudToPage?.Invoke();
                            }));
                            // Returning false skips the completion message after the await.
                            return false;
                        }
                        using (PdfDocument newDocument = new PdfDocument())
                        {
                            for (int i = 0; i < sourceDocument.PageCount; i++)
                            {
                                // Example: FromPage 2 and ToPage 3 on a 5-page file skip i = 1 and
                                // 2, so pages 1, 4 and 5 are kept in that order.
                                if (this.FromPage <= i + 1 && i + 1 <= this.ToPage)
                                {
                                    continue;
                                }
                                _ = newDocument.AddPage(sourceDocument.Pages[i]);
                            }
                            newDocument.Save(this.TargetFilePath);
                        }
                    }
                    return true;
                });
                if (deleted)
                {
                    _ = MessageBox.Show("删除完毕！", "删除页面", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening, copying or saving ends here, and the finally block
                // still clears the busy state.
                _ = MessageBox.Show(ex.Message, "删除页面", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                this.IsBusy = false;
                this.BusyText = null;
            }
        }
        #endregion

        protected override void CommonBizViewModelBase_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.CommonBizViewModelBase_OnPropertyChanged(sender, e);
            // These four properties are exactly the inputs of DeletePagesCommand_CanExecute.
            if (e.PropertyName == nameof(this.SourceFilePath) || e.PropertyName == nameof(this.TargetFilePath) ||
                e.PropertyName == nameof(this.FromPage) || e.PropertyName == nameof(this.ToPage))
            {
                this.DeletePagesCommand.InvalidateCanExecute();
            }
        }
    }
}
