/*
 * Splits the source PDF into consecutive parts of EachPages pages each and saves them beside the
 * target path with a numbered suffix. The split command is enabled only while the source file
 * exists and a target path is set. The page work runs on a worker thread while the busy state is
 * shown, and a message box then reports success or the exception message.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

using WPFFramework.Windows.Base;

using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace E_Product
{
	/// <summary>
	/// PDF 分割的视图模型类
	/// </summary>
	public class SplitPDFViewModel : CommonBizViewModelBase
	{
		#region 公开属性

		/// <summary>
		/// 每份页数
		/// </summary>
		public ushort EachPages
		{
			get
			{
				return _EachPages;
			}

			set
			{
				if (_EachPages != value)
				{
					_EachPages = value;
					OnPropertyChanged();
				}
			}
		}

		#endregion

		#region 公开命令

		/// <summary>
		/// Setup 命令
		/// </summary>
		protected override void SetupCommands()
		{
			base.SetupCommands();
			SplitCommand = new RelayAsyncCommand(state => SplitCommand_Execute(state), state => SplitCommand_CanExecute(state));
		}

		/// <summary>
		/// 分割 命令
		/// </summary>
		public RelayAsyncCommand SplitCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// 分割命令的 CanExecute 处理程序
		/// </summary>
		/// <param name="parameter">参数</param>
		/// <returns>返回是否终于执行命令</returns>
		private bool SplitCommand_CanExecute(object parameter)
		{
			return File.Exists(SourceFilePath) && !string.IsNullOrEmpty(TargetFilePath);
		}

		/// <summary>
		/// 分割命令的 Execute 处理程序
		/// </summary>
		/// <param name="parameter">参数</param>
		private async Task SplitCommand_Execute(object parameter)
		{
			// The target path is broken into folder, base name and extension so that each part
			// gets its own name: D:\out\a.pdf gives D:\out\a_1.pdf, D:\out\a_2.pdf and so on.
			string folder = Path.GetDirectoryName(TargetFilePath);
			string targetFileTemplate = Path.GetFileNameWithoutExtension(TargetFilePath);
			targetFileTemplate = Path.Combine(folder, targetFileTemplate);
			string extension = Path.GetExtension(TargetFilePath);

			IsBusy = true;
			BusyText = "正在分割PDF";

			try
			{
				await Task.Run(() =>
				{
					using (PdfDocument source = PdfReader.Open(SourceFilePath, PdfDocumentOpenMode.Import))
					{
						// The part count is the page count divided by EachPages, rounded up: 10
						// pages at 3 per part give 3 full parts plus one for the leftover page, so
						// 4 files.
						int targetCount = source.PageCount / EachPages;
						if ((source.PageCount % EachPages) != 0)
						{
							targetCount++;
						}
						for (int i = 0; i < targetCount; i++)
						{
							using (PdfDocument target = new PdfDocument())
							{
								int startPageIndex = EachPages * i;
								int toPageIndex = EachPages * (i + 1);
								// The page-count bound trims the last part: for 10 pages at 3 per
								// part, part 4 spans indexes 9 to 11, but only index 9 exists.
								for (int pageIndex = startPageIndex; pageIndex < toPageIndex && pageIndex < source.PageCount; pageIndex++)
								{
									target.AddPage(source.Pages[pageIndex]);
								}

								string fileName = $"{targetFileTemplate}_{i + 1}{extension}";
								target.Save(fileName);
							}
						}
					}
				});

				MessageBox.Show("分割完毕！", "分割PDF", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				// The finally block still clears the busy state after this return.
				return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "分割PDF", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally
			{
				IsBusy = false;
				BusyText = null;
			}
		}

		/// <summary>
		/// 事件处理程序：公开基类的公开属性值变化
		/// </summary>
		/// <param name="sender">事件来源</param>
		/// <param name="e">事件数据</param>
		protected override void CommonBizViewModelBase_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.CommonBizViewModelBase_OnPropertyChanged(sender, e);

			// Only the two paths feed the split command's CanExecute, so a change to EachPages
			// does not re-query it.
			if (e.PropertyName == nameof(SourceFilePath) ||
				e.PropertyName == nameof(TargetFilePath))
			{
				SplitCommand.InvalidateCanExecute();
			}
		}

		#endregion

		#region 构造器

		private ushort _EachPages = 1;

		/// <summary>
		/// 构造器
		/// </summary>
		public SplitPDFViewModel()
		{
		}

		#endregion

	}
}
