using System;
using System.Windows.Input;

namespace ValleVex.Wpf.Commands
{
    /// <summary>
    /// ICommand that runs an action; the optional predicate decides CanExecute.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public DelegateCommand(Action execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute()
        {
            // Without a predicate the command can always execute.
            return _canExecute == null || _canExecute();
        }

        public void Execute()
        {
            // Checked again here, so direct calls also respect the predicate and not only bound
            // controls.
            if (CanExecute())
            {
                _execute();
            }
        }

        /// <summary>
        /// The command parameter is ignored by both CanExecute and Execute.
        /// </summary>
        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute();
        }

        void ICommand.Execute(object parameter)
        {
            Execute();
        }

        /// <summary>
        /// The event is raised only here, so bound controls re-query CanExecute only after this
        /// call.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
