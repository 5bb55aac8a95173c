/*
 * Builds one PDF from an ordered list of PDF and image files: PDF pages are copied unchanged, and
 * each image becomes a page of its own. The list lives in SourceFilePaths, whose items carry a
 * 1-based OrderNo that each reordering or removal renumbers to match position. The list can be
 * saved to, or loaded from, a UTF-8 text file with one path per line. The move commands act only
 * on a contiguous selection. The merge runs on a worker thread and writes the target once at the
 * end, sizing image pages by the PageSize setting.
 */
using Microsoft.Win32;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using WPFFramework.Windows.Base;

namespace E_Product
{
    public class MergePDFViewModel : CommonBizViewModelBase
    {
        /// <summary>
        /// The order of this collection is the merge order, and OrderNo mirrors the position
        /// starting at 1.
        /// </summary>
        public ObservableCollection<SourceFileModel> SourceFilePaths { get; } = new ObservableCollection<SourceFileModel>();

        #region 构造函数
        public MergePDFViewModel()
        {
            // Keeps MergeCommand's can-execute state in step with the list becoming empty or
            // non-empty.
            this.SourceFilePaths.CollectionChanged += this.SourceFilePaths_CollectionChanged;
        }
        #endregion

        #region 依赖属性
        /// <summary>
        /// Stored directly in the application settings rather than in a field. Values 0 and 1
        /// select the two fixed page sizes used for images, and 2 makes each image page match the
        /// image; see MergeCommand_Execute.
        /// </summary>
        public int PageSize
        {
            get => Properties.Settings.Default.PageSize;
            set
            {
                if (Properties.Settings.Default.PageSize != value)
                {
                    Properties.Settings.Default.PageSize = value;
                    this.OnPropertyChanged();
                }
            }
        }
        #endregion

        #region 命令
        protected override void SetupCommands()
        {
            base.SetupCommands();

            this.AddSourceFileCommand = new WPFFramework.Windows.Base.DelegateCommand(this.AddSourceFileCommand_Execute);
            this.MoveUpCommand = new WPFFramework.Windows.Base.RelayCommand<IList>(this.MoveUpCommand_Execute, this.MoveUpCommand_CanExecute);
            this.MoveDownCommand = new WPFFramework.Windows.Base.RelayCommand<IList>(this.MoveDownCommand_Execute, this.MoveDownCommand_CanExecute);
            this.ModifySourceFileCommand = new WPFFramework.Windows.Base.RelayCommand<SourceFileModel>(this.ModifySourceFileCommand_Execute, this.ModifySourceFileCommand_CanExecute);
            this.RemoveSourceFilesCommand = new RelayCommand<IList>(this.RemoveSourceFilesCommand_Execute, this.RemoveSourceFilesCommand_CanExecute);
            this.ClearListCommand = new WPFFramework.Windows.Base.DelegateCommand(this.ClearListCommand_Execute, this.ClearListCommand_CanExecute);
            this.MergeCommand = new WPFFramework.Windows.Base.RelayAsyncCommand(this.MergeCommand_Execute, this.MergeCommand_CanExecute);
            this.LoadListCommand = new WPFFramework.Windows.Base.DelegateCommand(this.LoadListCommand_Execute);
            this.SaveListCommand = new WPFFramework.Windows.Base.DelegateCommand(this.SaveListCommand_Execute, this.SaveListCommand_CanExecute);
        }
        /// <summary>
        /// 添加源文件
        /// </summary>
        public WPFFramework.Windows.Base.DelegateCommand AddSourceFileCommand
        {
            get; private set;
        }
        /// <summary>
        /// 上移
        /// </summary>
        public WPFFramework.Windows.Base.RelayCommand<IList> MoveUpCommand
        {
            get; private set;
        }
        /// <summary>
        /// Allowed only for a contiguous selection that does not start at the top and is not the
        /// whole list.
        /// </summary>
        private bool MoveUpCommand_CanExecute(IList selections)
        {
            if (selections is null || selections.Count == 0 || selections.Count == this.SourceFilePaths.Count)
            {
                return false;
            }
            // Sorting by OrderNo lets the loop below test contiguity by counting up from the first
            // number.
            SourceFileModel[] list = selections.OfType<SourceFileModel>().OrderBy(x => x.OrderNo).ToArray();
            SourceFileModel first = list[0];
            if (first is null)
            {
                return false;
            }
            if (first.OrderNo == 1)
            {
                return false;
            }
            // 0 doubles as the failure marker, because this class assigns OrderNo from 1 and a
            // valid first value is never 0. Example: 3, 4, 5 passes, while 3, 5 breaks and resets
            // to 0. A single item always passes.
            ushort orderNo = 0;
            foreach (SourceFileModel model in list)
            {
                if (orderNo == 0)
                {
                    orderNo = model.OrderNo;
                    continue;
                }
                orderNo++;
                if (orderNo != model.OrderNo)
                {
                    orderNo = 0;
                    break;
                }
            }
            if (orderNo == 0)
            {
                return false;
            }
            return true;
        }
        private void MoveUpCommand_Execute(IList selections)
        {
            // Detached while the list is rearranged; the move leaves the item count unchanged, so
            // the merge check has nothing new to react to.
            this.SourceFilePaths.CollectionChanged -= this.SourceFilePaths_CollectionChanged;
            SourceFileModel[] list = selections.OfType<SourceFileModel>().OrderBy(x => x.OrderNo).ToArray();

            SourceFileModel first = list[0];
            int firstIndex = this.SourceFilePaths.IndexOf(first);
            SourceFileModel last = list[list.Length - 1];
            int lastIndex = this.SourceFilePaths.IndexOf(last);

            // Instead of moving each selected item, the one item just above the block is moved to
            // just below it. Example: OrderNo 3-4 selected among five gives firstIndex 2 and
            // lastIndex 3; removing index 1 shifts the block to 1-2, so inserting at 3 yields 1,
            // 3, 4, 2, 5.
            SourceFileModel moveItem = this.SourceFilePaths[firstIndex - 1];
            this.SourceFilePaths.RemoveAt(firstIndex - 1);
            this.SourceFilePaths.Insert(lastIndex, moveItem);

            this.SourceFilePaths.CollectionChanged += this.SourceFilePaths_CollectionChanged;
            ushort orderNo = 0;
            // Renumbering keeps OrderNo equal to position + 1, which both move checks rely on.
            foreach (SourceFileModel model in this.SourceFilePaths)
            {
                model.OrderNo = ++orderNo;
            }
            // Both move commands depend on the new positions, so each is re-evaluated.
            this.MoveUpCommand.InvalidateCanExecute(false);
            this.MoveDownCommand.InvalidateCanExecute();
        }
        /// <summary>
        /// 下移
        /// </summary>
        public WPFFramework.Windows.Base.RelayCommand<IList> MoveDownCommand
        {
            get; private set;
        }
        /// <summary>
        /// Mirror of the move-up check, rejecting a block whose last item is already at the bottom.
        /// </summary>
        private bool MoveDownCommand_CanExecute(IList selections)
        {
            if (selections is null || selections.Count == 0 || selections.Count == this.SourceFilePaths.Count)
            {
                return false;
            }
            SourceFileModel[] list = selections.OfType<SourceFileModel>().OrderBy(x => x.OrderNo).ToArray();
            SourceFileModel last = list[list.Length - 1];
            if (last is null)
            {
                return false;
            }
            if (last.OrderNo == this.SourceFilePaths.Count)
            {
                return false;
            }
            ushort orderNo = 0;
            foreach (SourceFileModel model in list)
            {
                if (orderNo == 0)
                {
                    orderNo = model.OrderNo;
                    continue;
                }
                orderNo++;
                if (orderNo != model.OrderNo)
                {
                    orderNo = 0;
                    break;
                }
            }
            if (orderNo == 0)
            {
                return false;
            }
            return true;
        }
        private void MoveDownCommand_Execute(IList selections)
        {
            this.SourceFilePaths.CollectionChanged -= this.SourceFilePaths_CollectionChanged;
            SourceFileModel[] list = selections.OfType<SourceFileModel>().OrderBy(x => x.OrderNo).ToArray();

            SourceFileModel first = list[0];
            int firstIndex = this.SourceFilePaths.IndexOf(first);
            SourceFileModel last = list[list.Length - 1];
            int lastIndex = this.SourceFilePaths.IndexOf(last);

            // The item just below the block is taken out and put in front of it. Example: OrderNo
            // 2-3 selected among five gives firstIndex 1 and lastIndex 2; moving index 3 to index
            // 1 yields 1, 4, 2, 3, 5.
            SourceFileModel moveItem = this.SourceFilePaths[lastIndex + 1];
            this.SourceFilePaths.RemoveAt(lastIndex + 1);
            this.SourceFilePaths.Insert(firstIndex, moveItem);

            this.SourceFilePaths.CollectionChanged += this.SourceFilePaths_CollectionChanged;
            ushort orderNo = 0;
            foreach (SourceFileModel model in this.SourceFilePaths)
            {
                model.OrderNo = ++orderNo;
            }
            this.MoveUpCommand.InvalidateCanExecute(false);
            this.MoveDownCommand.InvalidateCanExecute();
        }
        /// <summary>
        /// 修改文件
        /// </summary>
        public WPFFramework.Windows.Base.RelayCommand<SourceFileModel> ModifySourceFileCommand
        {
            get; private set;
        }
        /// <summary>
        /// 移除源文件
        /// </summary>
        public WPFFramework.Windows.Base.RelayCommand<IList> RemoveSourceFilesCommand
        {
            get; private set;
        }
        /// <summary>
        /// 清除列表
        /// </summary>
        public WPFFramework.Windows.Base.DelegateCommand ClearListCommand
        {
            get; private set;
        }
        /// <summary>
        /// 合并
        /// </summary>
        public WPFFramework.Windows.Base.RelayAsyncCommand MergeCommand
        {
            get; private set;
        }
        /// <summary>
        /// 加载材料列表
        /// </summary>
        public WPFFramework.Windows.Base.DelegateCommand LoadListCommand
        {
            get; private set;
        }
        /// <summary>
        /// 保存材料列表
        /// </summary>
        public WPFFramework.Windows.Base.DelegateCommand SaveListCommand
        {
            get; private set;
        }
        #endregion

        /// <summary>
        /// The dialogs also offer an all-files filter, so this case-insensitive extension test is
        /// what limits added files to the four accepted types.
        /// </summary>
        private bool CheckPostfix(string filePath)
        {
            string lowerString = filePath.ToLowerInvariant();
            return lowerString.EndsWith(".pdf") || lowerString.EndsWith(".jpg") || lowerString.EndsWith(".png") || lowerString.EndsWith(".bmp");
        }
        private void AddSourceFileCommand_Execute(object parameter)
        {
            OpenFileDialog fileDialog = new OpenFileDialog()
            {
                Filter = "PDF|*.pdf|图片|*.jpg;*.png;*.bmp|所有文件|*.*",
                DefaultExt = "pdf",
                CheckFileExists = true,
                Title = "选择源文件",
                Multiselect = true
            };
            if (!fileDialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }
            // Stops at the first unsupported file, and files earlier in the selection stay added.
            // Each new item gets the OrderNo after the current count.
            foreach (string filePath in fileDialog.FileNames)
            {
                if (!this.CheckPostfix(filePath))
                {
                    MessageBox.Show("只支持PDF或图片文件！", "选择源文件", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                SourceFileModel model = new SourceFileModel()
                {
                    OrderNo = (ushort)(this.SourceFilePaths.Count + 1),
                    FilePath = filePath
                };
                this.SourceFilePaths.Add(model);
            }
        }
        /// <summary>
        /// Modifying needs exactly one selected item to replace.
        /// </summary>
        private bool ModifySourceFileCommand_CanExecute(SourceFileModel selection) => selection != null;
        private void ModifySourceFileCommand_Execute(SourceFileModel selection)
        {
            OpenFileDialog fileDialog = new OpenFileDialog()
            {
                Filter = "PDF|*.pdf|图片|*.jpg;*.png;*.bmp|所有文件|*.*",
                DefaultExt = "pdf",
                CheckFileExists = true,
                Title = "选择源文件"
            };
            if (!fileDialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }
            if (!this.CheckPostfix(fileDialog.FileName))
            {
                MessageBox.Show("请选择PDF或图片文件！", "选择源文件", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // Only the path changes, and the item keeps its OrderNo and position.
            selection.FilePath = fileDialog.FileName;
        }
        private bool RemoveSourceFilesCommand_CanExecute(IList selections) => selections != null && selections.Count > 0;
        private void RemoveSourceFilesCommand_Execute(IList selections)
        {
            // Walks the selection from its end, so that if the selection shrinks as items leave
            // the collection, the indices still to be visited stay valid.
            for (int i = selections.Count - 1; i != -1; i--)
            {
                SourceFileModel model = (SourceFileModel)selections[i];
                _ = this.SourceFilePaths.Remove(model);
            }
            // Renumbers so that OrderNo again runs from 1 to Count without gaps.
            ushort orderNo = 0;
            foreach (SourceFileModel model in this.SourceFilePaths)
            {
                model.OrderNo = ++orderNo;
            }
        }
        /// <summary>
        /// Enabled only while the list has items.
        /// </summary>
        private bool ClearListCommand_CanExecute(object parameter) => this.SourceFilePaths.Count > 0;
        private void ClearListCommand_Execute(object parameter)
        {
            this.SourceFilePaths.Clear();
        }
        /// <summary>
        /// Existence of the source files is not part of this check and is tested only when the
        /// command runs.
        /// </summary>
        private bool MergeCommand_CanExecute(object parameter) => this.SourceFilePaths.Count > 0 && !string.IsNullOrEmpty(this.TargetFilePath);
        private async Task MergeCommand_Execute(object parameter)
        {
            // Checked on the UI thread before going busy, and the first missing file aborts the
            // whole merge with a warning.
            foreach (SourceFileModel file in this.SourceFilePaths)
            {
                if (!System.IO.File.Exists(file.FilePath))
                {
                    _ = MessageBox.Show("源文件“" + file.FilePath + "”不存在！", "合并PDF", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            this.IsBusy = true;
            this.BusyText = "正在合并PDF";
            try
            {
                // Nothing is written until document.Save at the end, so an exception from any
                // source file writes no target and lands in the catch below.
                await Task.Run(() =>
                {
                    using (PdfDocument document = new PdfDocument())
                    {
                        foreach (SourceFileModel file in this.SourceFilePaths)
                        {
                            // Any extension other than .pdf takes the image path; lists loaded
                            // from a text file never pass through CheckPostfix.
                            string postfix = Path.GetExtension(file.FilePath).ToLowerInvariant();
                            if (postfix.EndsWith(".pdf"))
                            {
                                // Import mode allows the pages to be added to the merged document.
                                using (PdfDocument sourceDocument = PdfReader.Open(file.FilePath, PdfDocumentOpenMode.Import))
                                {
                                    for (int j = 0; j < sourceDocument.PageCount; j++)
                                    {
                                        _ = document.AddPage(sourceDocument.Pages[j]);
                                    }
                                }
                                continue;
                            }
                            //图片
                            //新建页
                            PdfPage page = document.AddPage();
                            // Each image gets one new page, whose size and orientation are set
                            // below before drawing.
                            using (XGraphics graphics = XGraphics.FromPdfPage(page))
                            {
                                using (Image image = Image.FromFile(file.FilePath))
                                {
                                    //按拍摄方向旋转
                                    if (image.PropertyIdList != null && Array.IndexOf(image.PropertyIdList, 274) > -1)
                                    {
                                        // Property 274 is read as a 16-bit orientation code and
                                        // mapped to a RotateFlipType. Codes outside 2-8 leave the
                                        // image as it is, and any failure reading the property is
                                        // swallowed, so the image is then used unrotated.
                                        try
                                        {
                                            ushort orientation = BitConverter.ToUInt16(image.GetPropertyItem(274).Value, 0);
                                            RotateFlipType rotateFlipType = RotateFlipType.RotateNoneFlipNone;
                                            switch (orientation)
                                            {
                                                case 2:
                                                    rotateFlipType = RotateFlipType.RotateNoneFlipX;
                                                    break;
                                                case 3:
                                                    rotateFlipType = RotateFlipType.Rotate180FlipNone;
                                                    break;
                                                case 4:
                                                    rotateFlipType = RotateFlipType.Rotate180FlipX;
                                                    break;
                                                case 5:
                                                    rotateFlipType = RotateFlipType.Rotate90FlipX;
                                                    break;
                                                case 6:
                                                    rotateFlipType = RotateFlipType.Rotate90FlipNone;
                                                    break;
                                                case 7:
                                                    rotateFlipType = RotateFlipType.Rotate270FlipX;
                                                    break;
                                                case 8:
                                                    rotateFlipType = RotateFlipType.Rotate270FlipNone;
                                                    break;
                                            }
                                            if (rotateFlipType != RotateFlipType.RotateNoneFlipNone)
                                            {
                                                image.RotateFlip(rotateFlipType);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }

                                    // A resolution of 0 or less falls back to 96 dpi.
                                    double horizontalResolution = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96.0;
                                    double verticalResolution = image.VerticalResolution > 0 ? image.VerticalResolution : 96.0;
                                    // Converts pixels to points at 72 per inch: 1200 px at 300 dpi
                                    // gives 288 pt.
                                    double wPt = image.Width * 72.0 / horizontalResolution; //Pt
                                    double hPt = image.Height * 72.0 / verticalResolution;//Pt

                                    // Mode 2: the page takes the image's exact size in points, and
                                    // the image fills it from 0,0.
                                    if (this.PageSize == 2)
                                    {
                                        //图片大小
                                        page.Width = wPt;
                                        page.Height = hPt;
                                        // A square image counts as portrait.
                                        page.Orientation = wPt > hPt ? PageOrientation.Landscape : PageOrientation.Portrait;
                                        // The image is re-encoded in a format chosen from the
                                        // extension, so the drawn copy includes any rotation
                                        // applied above; unknown extensions fall back to JPEG.
                                        ImageFormat imageSizeFormat;
                                        if (postfix.EndsWith(".jpg"))
                                        {
                                            imageSizeFormat = ImageFormat.Jpeg;
                                        }
                                        else if (postfix.EndsWith(".png"))
                                        {
                                            imageSizeFormat = ImageFormat.Png;
                                        }
                                        else if (postfix.EndsWith(".bmp"))
                                        {
                                            imageSizeFormat = ImageFormat.Bmp;
                                        }
                                        else if (postfix.EndsWith(".gif"))
                                        {
                                            imageSizeFormat = ImageFormat.Gif;
                                        }
                                        else
                                        {
                                            imageSizeFormat = ImageFormat.Jpeg;
                                        }
                                        using (MemoryStream stream = new MemoryStream())
                                        {
                                            image.Save(stream, imageSizeFormat);
                                            _ = stream.Seek(0, SeekOrigin.Begin);
                                            using (XImage xImage = XImage.FromStream(stream))
                                            {
                                                graphics.DrawImage(xImage, 0, 0, page.Width, page.Height);
                                            }
                                        }
                                        // Skips the fixed-size layout below and moves on to the
                                        // next source file.
                                        continue;
                                    }
                                    //计算纸张大小
                                    double pageWidth = this.PageSize == 0 ? 595 : 842;
                                    double pageHeight = this.PageSize == 0 ? 842 : 1191;
                                    // Square images (wPt == hPt) get the portrait layout.
                                    if (wPt > hPt)
                                    {
                                        page.Orientation = PageOrientation.Landscape;
                                        page.Width = Math.Max(pageWidth, pageHeight);
                                        page.Height = Math.Min(pageWidth, pageHeight);
                                    }
                                    else
                                    {
                                        page.Orientation = PageOrientation.Portrait;
                                        page.Width = Math.Min(pageWidth, pageHeight);
                                        page.Height = Math.Max(pageWidth, pageHeight);
                                    }
                                    //计算图片大小，打印大小不大于纸张大小
                                    double ratio = Math.Min(page.Width / wPt, page.Height / hPt);
                                    // The scale is the smaller of the two fits, capped at 1, so
                                    // images are shrunk to fit but never enlarged. Example: a 1000
                                    // × 800 pt image on an 842 × 595 landscape page gives ratio
                                    // 0.74375, a 743.75 × 595 drawing, x = 49.125 and y = 0.
                                    if (ratio > 1)
                                    {
                                        ratio = 1;
                                    }
                                    double width = wPt * ratio;
                                    double height = hPt * ratio;
                                    //居中打印
                                    double x = (page.Width - width) / 2;
                                    double y = (page.Height - height) / 2;
                                    //画图片
                                    ImageFormat imageFormat;
                                    if (postfix.EndsWith(".jpg"))
                                    {
                                        imageFormat = ImageFormat.Jpeg;
                                    }
                                    else if (postfix.EndsWith(".png"))
                                    {
                                        imageFormat = ImageFormat.Png;
                                    }
                                    else if (postfix.EndsWith(".bmp"))
                                    {
                                        imageFormat = ImageFormat.Bmp;
                                    }
                                    else
                                    {
                                        imageFormat = ImageFormat.Jpeg;
                                    }
                                    // Uses the same re-encoding as the image-sized branch, without
                                    // the .gif case.
                                    using (MemoryStream stream = new MemoryStream())
                                    {
                                        image.Save(stream, imageFormat);
                                        _ = stream.Seek(0, SeekOrigin.Begin);
                                        using (XImage xImage = XImage.FromStream(stream))
                                        {
                                            graphics.DrawImage(xImage, x, y, width, height);
                                        }
                                    }
                                }
                            }
                        }
                        // The single write of the merged result to the target path.
                        document.Save(this.TargetFilePath);
                    }
                });
                _ = MessageBox.Show("合并完毕！", "合并PDF", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(ex.Message, "合并PDF", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                this.IsBusy = false;
                this.BusyText = null;
            }
        }
        protected override void CommonBizViewModelBase_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.CommonBizViewModelBase_OnPropertyChanged(sender, e);
            // Only TargetFilePath matters here, because list changes reach MergeCommand through
            // SourceFilePaths_CollectionChanged.
            if (e.PropertyName == nameof(this.TargetFilePath))
            {
                this.MergeCommand.InvalidateCanExecute();
            }
        }

        private void SourceFilePaths_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.MergeCommand.InvalidateCanExecute();
        }

        private void LoadListCommand_Execute(object parameter)
        {
            OpenFileDialog fileDialog = new OpenFileDialog()
            {
                Filter = "文本文件|*.txt|所有文件|*.*",
                DefaultExt = "txt",
                CheckFileExists = true,
                Title = "加载材料列表"
            };
            if (!fileDialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }
            try
            {
                // The list is cleared before the file is read, so a read error leaves it empty
                // rather than as it was.
                this.SourceFilePaths.Clear();
                string[] filePaths = File.ReadAllLines(fileDialog.FileName, Encoding.UTF8);
                for (int i = 0; i < filePaths.Length; i++)
                {
                    // Lines are trimmed and blank ones skipped; paths are not checked here, and
                    // their existence is tested only when merging.
                    string trimmedPath = filePaths[i].Trim();
                    if (string.IsNullOrEmpty(trimmedPath))
                    {
                        continue;
                    }
                    SourceFileModel model = new SourceFileModel()
                    {
                        OrderNo = (ushort)(this.SourceFilePaths.Count + 1),
                        FilePath = trimmedPath
                    };
                    this.SourceFilePaths.Add(model);
                }
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(ex.Message, "加载材料列表", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private bool SaveListCommand_CanExecute(object parameter) => this.SourceFilePaths.Count > 0;
        private void SaveListCommand_Execute(object parameter)
        {
            SaveFileDialog fileDialog = new SaveFileDialog()
            {
                Filter = "文本文件|*.txt|所有文件|*.*",
                DefaultExt = "txt",
                Title = "保存材料列表"
            };
            if (!fileDialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }
            try
            {
                StringBuilder content = new StringBuilder();
                foreach (SourceFileModel file in this.SourceFilePaths)
                {
                    // Writes one path per line, the format LoadListCommand_Execute reads back.
                    content.AppendLine(file.FilePath);
                }
                // Encoding.UTF8 writes a byte-order mark, which ReadAllLines with UTF8 accepts
                // when the list is loaded again.
                File.WriteAllText(fileDialog.FileName, content.ToString(), Encoding.UTF8);
                _ = MessageBox.Show("保存成功！", "保存材料列表", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(ex.Message, "保存材料列表", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
