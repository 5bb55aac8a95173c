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
	/// 旋转页面的视图模型类
	/// </summary>
	public class RotatePagesViewModel : CommonBizViewModelBase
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

		/// <summary>
		/// 旋转角度索引
		/// </summary>
		public int RotateAngleIndex
		{
			get
			{
				return _RotateAngleIndex;
			}

			set
			{
				if (_RotateAngleIndex != value)
				{
					_RotateAngleIndex = value;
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
			// The predicate is evaluated again only when InvalidateCanExecute is called from the
			// property-changed handler below.
			RotateCommand = new RelayAsyncCommand(state => RotateCommand_Execute(state), state => RotateCommand_CanExecute(state));
		}

		/// <summary>
		/// 旋转 命令
		/// </summary>
		public RelayAsyncCommand RotateCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// 旋转命令的 CanExecute 处理程序
		/// </summary>
		/// <param name="parameter">参数</param>
		/// <returns>返回是否终于执行命令</returns>
		private bool RotateCommand_CanExecute(object parameter)
		{
			// RotateAngleIndex starts at -1, so the command stays disabled until an angle is
			// chosen. FromPage and ToPage are 1-based.
			return File.Exists(SourceFilePath)
				&& !string.IsNullOrEmpty(TargetFilePath)
				&& FromPage <= ToPage
				&& RotateAngleIndex >= 0;
		}

		/// <summary>
		/// 旋转命令的 Execute 处理程序
		/// </summary>
		/// <param name="parameter">参数</param>
		private async Task RotateCommand_Execute(object parameter)
		{
			IsBusy = true;
			BusyText = "正在旋转页面";

			try
			{
				await Task.Run(() =>
				{
					// Index 0 gives 90, 1 gives 180 and 2 gives 270 degrees.
					int angle = (RotateAngleIndex + 1) * 90;
					// Import mode is opened here because pages from this document are copied into
					// a new one.
					using (PdfDocument source = PdfReader.Open(SourceFilePath, PdfDocumentOpenMode.Import))
					{
						using (PdfDocument target = new PdfDocument())
						{
							// Every page is copied, so the output has the same page count as the
							// source, and only pages inside the range are rotated.
							for (int i = 1; i <= source.PageCount; i++)
							{
								PdfPage page = source.Pages[i - 1];
								if (FromPage <= i && i <= ToPage)
								{
									// This sets the rotation to the chosen value. It does not add
									// to a rotation the page already has.
									page.Rotate = angle;
								}
								target.Pages.Add(page);
							}
							target.Save(TargetFilePath);
						}
					}
				});

				MessageBox.Show("旋转完毕！", "旋转页面", MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "旋转页面", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally
			{
				// Runs on success and on failure, so the busy overlay is always cleared.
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
				e.PropertyName == nameof(ToPage) ||
				e.PropertyName == nameof(RotateAngleIndex))
			{
				RotateCommand.InvalidateCanExecute();
			}
			// Picking a new source file sets the range end to its last page. FromPage is left as
			// it is, and so is ToPage when the file cannot be opened as a PDF.
			if (e.PropertyName == nameof(SourceFilePath) && File.Exists(SourceFilePath))
			{
				try
				{
					using (PdfDocument source = PdfReader.Open(SourceFilePath, PdfDocumentOpenMode.Import))
					{
						// The cast truncates a page count above 65535.
						ToPage = (ushort)source.PageCount;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		#endregion

		#region 构造器

		private ushort _FromPage = 1;
		private ushort _ToPage = 1;
		private int _RotateAngleIndex = -1;

		/// <summary>
		/// 构造器
		/// </summary>
		public RotatePagesViewModel()
		{
		}

		#endregion

	}
}
