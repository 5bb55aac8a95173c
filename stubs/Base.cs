// Stand-in for the maker's own framework WPFFramework (no registry serves it): only the members E_Product calls.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WPFFramework.Windows.Base
{
    /// <summary>
    /// 视图模型基类
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Command whose enabled state WPF re-queries by itself through CommandManager.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _Execute;
        private readonly Func<object, bool> _CanExecute;

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this._Execute = execute;
            this._CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => this._CanExecute == null || this._CanExecute(parameter);

        public void Execute(object parameter) => this._Execute(parameter);
    }

    /// <summary>
    /// Command whose enabled state is re-queried only when InvalidateCanExecute is called.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _Execute;
        private readonly Func<T, bool> _CanExecute;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this._Execute = execute;
            this._CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => this._CanExecute == null || this._CanExecute((T)parameter);

        public void Execute(object parameter) => this._Execute((T)parameter);

        /// <summary>
        /// Raises CanExecuteChanged; with requery, WPF also re-queries every other command.
        /// </summary>
        public void InvalidateCanExecute(bool requery = false)
        {
            this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            if (requery)
            {
                RequeryAll();
            }
        }

        // Kept apart so that InvalidateCanExecute(false) never touches CommandManager.
        private static void RequeryAll() => CommandManager.InvalidateRequerySuggested();
    }

    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }

    public class RelayAsyncCommand : RelayCommand
    {
        public RelayAsyncCommand(Func<object, Task> execute, Func<object, bool> canExecute = null)
            : base(async parameter => await execute(parameter), canExecute)
        {
        }
    }

    /// <summary>
    /// 双值事件参数
    /// </summary>
    public class DupleEventArgs<T1, T2> : EventArgs
    {
        public DupleEventArgs(T1 item1, T2 item2)
        {
            this.Item1 = item1;
            this.Item2 = item2;
        }

        public T1 Item1 { get; }

        public T2 Item2 { get; }
    }
}
