using System;

namespace ValleVex.Wpf.Commands
{
    /// <summary>
    /// ICommand that runs an action with the command parameter cast to T.
    /// </summary>
    public class DelegateCommand<T> : IDelegateCommand<T>
    {
        private readonly Action<T> _execute;

        public DelegateCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        bool System.Windows.Input.ICommand.CanExecute(object parameter)
        {
            return true;
        }

        void System.Windows.Input.ICommand.Execute(object parameter)
        {
            _execute(parameter is T typed ? typed : default);
        }
    }
}
