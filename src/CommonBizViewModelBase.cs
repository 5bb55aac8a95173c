/*
 * Holds a source path, a target path and busy state for a file operation. It exposes commands that
 * pick either path through a file dialog, or open the source file, the target file or the target
 * folder with the shell. The path setters raise a notification only when the value differs. A
 * PropertyChanged handler subscribed in the constructor then re-evaluates the target commands
 * whenever TargetFilePath changes. Each open command checks the disk at click time and reports a
 * missing item or a launch error in a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using WPFFramework.Windows.Base;

namespace E_Product
{
    /// <summary>
    /// 需复制到具体项目的通用业务视图模型基类
    /// </summary>
    public class CommonBizViewModelBase : ViewModelBase
    {
        #region 字段
        /// <summary>
        /// Set by the open dialog or by binding; a null or empty value disables the open-source
        /// command.
        /// </summary>
        private string _SourceFilePath; //源文件路径
        /// <summary>
        /// Set by the save dialog or by binding; through the property-changed handler it drives
        /// both open-target commands.
        /// </summary>
        private string _TargetFilePath; //目标文件路径

        /// <summary>
        /// The busy flag and its text are plain notifying state; nothing in this class sets them.
        /// </summary>
        private bool _IsBusy;
        private string _BusyText;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public CommonBizViewModelBase()
            : base()
        {
            // Subscribing to its own PropertyChanged lets the class react to its setters without
            // extra code in each setter.
            this.PropertyChanged += CommonBizViewModelBase_OnPropertyChanged;
            // SetupCommands is virtual and called here, so an override runs before the derived
            // constructor body. An override must still call this version, because the
            // property-changed handler dereferences the target commands and would throw if they
            // were null.
            this.SetupCommands();
        }

        #region 属性
        /// <summary>
        /// 源文件路径
        /// </summary>
        public string SourceFilePath
        {
            get
            {
                return _SourceFilePath;
            }
            set
            {
                // Assigning the same path again is a no-op and raises no notification.
                if (_SourceFilePath != value)
                {
                    _SourceFilePath = value;
                    OnPropertyChanged("SourceFilePath");
                }
            }
        }
        /// <summary>
        /// 目标文件路径
        /// </summary>
        public string TargetFilePath
        {
            get
            {
                return _TargetFilePath;
            }
            set
            {
                if (_TargetFilePath != value)
                {
                    _TargetFilePath = value;
                    OnPropertyChanged("TargetFilePath");
                }
            }
        }

        /// <summary>
        /// 忙碌
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _IsBusy;
            }
            set
            {
                if (_IsBusy != value)
                {
                    _IsBusy = value;
                    this.OnPropertyChanged("IsBusy");
                }
            }
        }
        /// <summary>
        /// 忙碌文本
        /// </summary>
        public string BusyText
        {
            get
            {
                return _BusyText;
            }
            set
            {
                if (_BusyText != value)
                {
                    _BusyText = value;
                    this.OnPropertyChanged("BusyText");
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 设置命令
        /// </summary>
        protected virtual void SetupCommands()
        {
            // The two select commands get no CanExecute delegate, so they stay enabled; each open
            // command is gated on its path being non-empty.
            this.SelectSourceFileCommand = new DelegateCommand(this.SelectSourceFileCommand_Execute);
            this.SelectTargetFileCommand = new DelegateCommand(this.SelectTargetFileCommand_Execute);

            this.OpenSourceFileCommand = new DelegateCommand(this.OpenSourceFileCommand_Execute, this.OpenSourceFileCommand_CanExecute);
            // The two target commands are RelayCommand instances; the property-changed handler
            // below calls InvalidateCanExecute on them when TargetFilePath changes.
            this.OpenTargetFolderCommand = new RelayCommand(this.OpenTargetFolderCommand_Execute, this.OpenTargetFolderCommand_CanExecute);
            this.OpenTargetFileCommand = new RelayCommand(this.OpenTargetFileCommand_Execute, this.OpenTargetFileCommand_CanExecute);
        }

        #region ICommand
        /// <summary>
        /// 选择源文件命令
        /// </summary>
        public DelegateCommand SelectSourceFileCommand { get; private set; }

        /// <summary>
        /// 选择目标文件命令
        /// </summary>
        public DelegateCommand SelectTargetFileCommand { get; private set; }

        /// <summary>
        /// 打开源文件命令
        /// </summary>
        public DelegateCommand OpenSourceFileCommand { get; private set; }
        /// <summary>
        /// 打开目标文件夹命令
        /// </summary>
        public RelayCommand OpenTargetFolderCommand { get; private set; }
        /// <summary>
        /// 打开目标文件命令
        /// </summary>
        public RelayCommand OpenTargetFileCommand { get; private set; }
        #endregion

        private void SelectSourceFileCommand_Execute(object parameter)
        {
            //初始化对话框实例
            OpenFileDialog dlg = new OpenFileDialog();

            //设置默认保存的文件类型及默认打开的文件类型
            dlg.Filter = "PDF|*.pdf|所有文件|*.*";
            // With DefaultExt set, a typed name without an extension gets .pdf appended. The first
            // filter entry shows PDF files and the second shows all files.
            dlg.DefaultExt = "pdf";
            // The dialog refuses names of files that do not exist, so the path assigned below
            // names an existing file at the moment it is picked.
            dlg.CheckFileExists = true;
            dlg.Title = "选择源文件";

            //弹出文件选择对话框
            if (!dlg.ShowDialog().GetValueOrDefault())
            {
                // ShowDialog returns false or null when cancelled; GetValueOrDefault turns both
                // into false, so SourceFilePath keeps its old value.
                return;
            }

            this.SourceFilePath = dlg.FileName;
        }
        private void SelectTargetFileCommand_Execute(object parameter)
        {
            //初始化对话框实例
            SaveFileDialog dlg = new SaveFileDialog();

            //设置默认保存的文件类型及默认打开的文件类型
            dlg.Filter = "PDF|*.pdf|所有文件|*.*";
            dlg.DefaultExt = "pdf";
            // The target may be a new file, so existence is not required. OverwritePrompt asks for
            // confirmation when an existing file is chosen. For example, typing "merged" yields
            // "...\merged.pdf" through DefaultExt.
            dlg.CheckFileExists = false;
            dlg.Title = "选择保存路径";
            dlg.OverwritePrompt = true;

            //弹出文件选择对话框
            if (!dlg.ShowDialog().GetValueOrDefault())
            {
                return;
            }

            // This assignment raises the TargetFilePath notification, which refreshes both
            // open-target commands.
            this.TargetFilePath = dlg.FileName;
        }

        //源文件
        private bool OpenSourceFileCommand_CanExecute(object parameter)
        {
            // Only non-emptiness is tested here; existence is checked when the command runs, so
            // enabling the button never touches the disk.
            return !string.IsNullOrEmpty(this.SourceFilePath);
        }
        private void OpenSourceFileCommand_Execute(object parameter)
        {
            // The file may have been moved or deleted since it was chosen, so its existence is
            // checked again before launching.
            if (!File.Exists(this.SourceFilePath))
            {
                MessageBox.Show("源文件不存在！", "打开源文件", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            try
            {
                // Passing a document path makes the shell open it with its associated application.
                // A missing association or a launch failure surfaces as an exception, which is
                // caught below.
                Process.Start(this.SourceFilePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "打开源文件", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        //目标文件夹
        private bool OpenTargetFolderCommand_CanExecute(object parameter)
        {
            return !string.IsNullOrEmpty(this.TargetFilePath);
        }
        private void OpenTargetFolderCommand_Execute(object parameter)
        {
            // For "C:\out\a.pdf" this yields "C:\out". For a root path such as "C:\" it yields
            // null, which Directory.Exists reports as false, so the warning is shown.
            string targetFolder = Path.GetDirectoryName(this.TargetFilePath);

            if (!Directory.Exists(targetFolder))
            {
                MessageBox.Show("新文件所在目录不存在！", "打开新文件所在目录", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            try
            {
                // Starting a folder path opens it in the shell's file browser.
                Process.Start(targetFolder);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "打开新文件所在目录", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //目标文件
        private bool OpenTargetFileCommand_CanExecute(object parameter)
        {
            return !string.IsNullOrEmpty(this.TargetFilePath);
        }
        private void OpenTargetFileCommand_Execute(object parameter)
        {
            // Same pattern as the source file: the existence check comes first, then a shell
            // launch whose errors are shown instead of thrown.
            if (!File.Exists(this.TargetFilePath))
            {
                MessageBox.Show("新文件不存在！", "打开新文件", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            try
            {
                Process.Start(this.TargetFilePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "打开新文件", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 当属性改变后
        /// </summary>
        protected virtual void CommonBizViewModelBase_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only TargetFilePath is handled here. The method is virtual so derived view models
            // can react to their own properties; overrides should call it to keep the target
            // commands refreshed.
            if (e.PropertyName == "TargetFilePath")
            {
                OpenTargetFolderCommand.InvalidateCanExecute(false);
                OpenTargetFileCommand.InvalidateCanExecute(true);
            }
        }
        #endregion
    }
}
