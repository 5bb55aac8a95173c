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
	/// PDF 裁剪的视图模型类
	/// </summary>
	public class TailorPDFViewModel : CommonBizViewModelBase
	{
		#region 公开属性

		/// <summary>
		/// 起始页码
		/// </summary>
		public ushort FromPage
		{
			get
			{
				return _FromPage;
			}

			set
			{
				if (_FromPage != value)
				{
					_FromPage = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// 终结页码
		/// </summary>
		public ushort ToPage
		{
			get
			{
				return _ToPage;
			}

			set
			{
				if (_ToPage != value)
				{
					_ToPage = value;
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
			TailorCommand = new RelayAsyncCommand(state => TailorCommand_Execute(state), state => TailorCommand_CanExecute(state));
		}

		/// <summary>
		/// 裁剪 命令
		/// </summary>
		public RelayAsyncCommand TailorCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// 裁剪命令的 CanExecute 处理程序
		/// </summary>
		/// <param name="parameter">参数</param>
		/// <returns>返回是否终于执行命令</returns>
		private bool TailorCommand_CanExecute(object parameter)
		{
			// The range is not checked against the page count here. A ToPage past the last page
			// throws inside Execute, and that exception is shown in the error box.
			return File.Exists(SourceFilePath)
				&& !string.IsNullOrEmpty(TargetFilePath)
				&& FromPage <= ToPage;
		}

		/// <summary>
		/// 裁剪命令的 Execute 处理程序
		/// </summary>
		/// <param name="parameter">参数</param>
		private async Task TailorCommand_Execute(object parameter)
		{
			IsBusy = true;
			BusyText = "正在裁剪PDF";

			try
			{
				await Task.Run(() =>
				{
					using (PdfDocument source = PdfReader.Open(SourceFilePath, PdfDocumentOpenMode.Import))
					{
						using (PdfDocument target = new PdfDocument())
						{
							// FromPage and ToPage are 1-based and inclusive. The loop copies pages
							// in source order; for example, 3 to 5 gives three pages.
							for (int i = FromPage; i <= ToPage; i++)
							{
								// The 1-based page number becomes a 0-based index into Pages.
								target.AddPage(source.Pages[i - 1]);
							}
							target.Save(TargetFilePath);
						}
					}
				});

				MessageBox.Show("裁剪完毕！", "裁剪PDF", MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "裁剪PDF", MessageBoxButton.OK, MessageBoxImage.Error);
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

			if (e.PropertyName == nameof(SourceFilePath) ||
				e.PropertyName == nameof(TargetFilePath) ||
				e.PropertyName == nameof(FromPage) ||
				e.PropertyName == nameof(ToPage))
			{
				TailorCommand.InvalidateCanExecute();
			}
			// A new source file sets ToPage to its page count. If the file is missing or cannot be
			// opened as a PDF, ToPage is set to 0, and with FromPage at 1 or more the command then
			// stays disabled.
			if (e.PropertyName == nameof(SourceFilePath))
			{
				if (File.Exists(SourceFilePath))
				{
					try
					{
						using (PdfDocument source = PdfReader.Open(SourceFilePath, PdfDocumentOpenMode.Import))
						{
							ToPage = (ushort)source.PageCount;
						}
					}
					catch (Exception)
					{
						ToPage = 0;
					}
				}
				else
				{
					ToPage = 0;
				}
			}
		}

		#endregion

		#region 构造器

		private ushort _FromPage = 1;
		private ushort _ToPage = 1;

		/// <summary>
		/// 构造器
		/// </summary>
		public TailorPDFViewModel()
		{
		}

		#endregion

	}
}
