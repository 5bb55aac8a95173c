/*
 * Reformats a pasted list of references: page ranges broken across lines are rejoined, line breaks
 * become single spaces, and a line break is put before each entry marker so that every reference
 * sits on its own line. The view must assign FocusTxtInput and SelectAllTxtOutput before the clear
 * and tidy commands run, because both delegates are called directly.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

using WPFFramework.Windows.Base;
using WPFFramework.BizComponents;

namespace E_Product
{
	/// <summary>
	/// 格式化参考文献的视图模型类
	/// </summary>
	public class TidyReferencesViewModel : ViewModelBase
	{
		#region 构造器

		/// <summary>
		/// 构造器
		/// </summary>
		public TidyReferencesViewModel()
		{
			SetupCommands();
		}

		#endregion

		#region 公开属性

		private string _Input;
		/// <summary>
		/// 输入文本
		/// </summary>
		public string Input
		{
			get
			{
				return _Input;
			}

			set
			{
				if (_Input != value)
				{
					_Input = value;
					OnPropertyChanged();
				}
			}
		}

		private string _Output;
		/// <summary>
		/// 输出文本
		/// </summary>
		public string Output
		{
			get
			{
				return _Output;
			}

			set
			{
				if (_Output != value)
				{
					_Output = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// 焦点设置输入框
		/// </summary>
		public Func<bool> FocusTxtInput
		{
			// The clear command ignores its return value.
			get;
			set;
		}

		/// <summary>
		/// 全选输出框全部文本
		/// </summary>
		public Action SelectAllTxtOutput
		{
			get;
			set;
		}

		#endregion

		#region 公开命令

		/// <summary>
		/// Setup 命令
		/// </summary>
		private void SetupCommands()
		{
			ClearCommand = new DelegateCommand(ClearCommand_Execute, ClearCommand_CanExecute);
			TidyCommand = new DelegateCommand(TidyCommand_Execute, TidyCommand_CanExecute);
			ViewVideoCommand = new DelegateCommand(ViewVideoCommand_Execute);
		}

		/// <summary>
		/// 清空 命令
		/// </summary>
		public DelegateCommand ClearCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// 整理 命令
		/// </summary>
		public DelegateCommand TidyCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// 查看视频教程 命令
		/// </summary>
		public DelegateCommand ViewVideoCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// 清空命令的 CanExecute 处理程序
		/// </summary>
		/// <param name="parameter">参数</param>
		/// <returns>返回是否终于执行命令</returns>
		private bool ClearCommand_CanExecute(object parameter)
		{
			return !string.IsNullOrEmpty(Input) || !string.IsNullOrEmpty(Output);
		}

		/// <summary>
		/// 清空命令的 Execute 处理程序
		/// </summary>
		/// <param name="parameter">参数</param>
		private void ClearCommand_Execute(object parameter)
		{
			Input = Output = string.Empty;
			FocusTxtInput();
		}

		/// <summary>
		/// 整理命令的 CanExecute 处理程序
		/// </summary>
		/// <param name="parameter">参数</param>
		/// <returns>返回是否终于执行命令</returns>
		private bool TidyCommand_CanExecute(object parameter)
		{
			// Tidying needs at least three characters of input.
			return !string.IsNullOrEmpty(Input) && Input.Length > 2;
		}

		/// <summary>
		/// 整理命令的 Execute 处理程序
		/// </summary>
		/// <param name="parameter">参数</param>
		private void TidyCommand_Execute(object parameter)
		{
			// These rejoin a page range split by a line break, whether the dash ends one line or
			// starts the next: "12–\n15" and "12\n-15" both become "12-15", with an en dash turned
			// into a plain hyphen.
			Regex[] preprocessRegs = new Regex[]
			{
				new Regex(@"(?<=\d+)[–-]\ ?\r?\n(?=\d+)"),
				new Regex(@"(?<=\d+)\ ?\r?\n[–-](?=\d+)")
			};
			string text = Input.Replace("\x0002", string.Empty);
			foreach (Regex preprocessReg in preprocessRegs)
			{
				text = preprocessReg.Replace(text, "-");
			}
			text = text.Replace(Environment.NewLine, " ");
			Regex regMultiSpace = new Regex(@"\ {2,}");
			text = regMultiSpace.Replace(text, " ");
			StringBuilder result = new StringBuilder(text);
			// Marker styles are tried in order, bracketed "[1] " first and then a space-preceded
			// "1. ". The break below stops at the first style that matches, so dotted numbers are
			// ignored whenever any bracket marker is found.
			Regex[] regs = new Regex[]
			{
				new Regex(@"\[\d+\] "),
				new Regex(@"(?<=\ )\d+\. ")
			};
			foreach (Regex reg in regs)
			{
				MatchCollection ms = reg.Matches(text);
				// 倒序替换
				for (int i = ms.Count - 1; i > -1; i--)
				{
					// Match indexes refer to text, and result grows with each insert, so working
					// back from the last match keeps the earlier indexes valid.
					Match m = ms[i];
					result.Insert(m.Index, Environment.NewLine);
					// The character before the new line break is the space that preceded the
					// marker, and it is dropped so that no line ends in a space: "x. [2] y"
					// becomes "x." and "[2] y".
					if (m.Index > 0 && result[m.Index - 1] == ' ')
					{
						result.Remove(m.Index - 1, 1);
					}
				}

				if (ms.Count > 0)
				{
					break;
				}
			}
			// Trim drops the line break inserted before a marker at the very start.
			Output = result.ToString().Trim();
			SelectAllTxtOutput();
		}

		private void ViewVideoCommand_Execute(object parameter)
		{
			HApp.TryOpenURL("https://pan.baidu.com/s/SHARE_ID?pwd=SHARE_PASSWORD");
		}

		#endregion
	}
}
