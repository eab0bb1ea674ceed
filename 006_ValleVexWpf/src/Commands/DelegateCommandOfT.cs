using System;

namespace ValleVex.Wpf.Commands
{
    /// <summary>
    /// ICommand that runs an action with the command parameter cast to T.
    /// </summary>
    public class DelegateCommand<T> : IDelegateCommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(T parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
            {
                _execute(parameter);
            }
        }

        bool System.Windows.Input.ICommand.CanExecute(object parameter)
        {
            return CanExecute(parameter is T typed ? typed : default);
        }

        void System.Windows.Input.ICommand.Execute(object parameter)
        {
            Execute(parameter is T typed ? typed : default);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
