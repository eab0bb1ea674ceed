using System.Windows.Input;

namespace ValleVex.Wpf.Commands
{
    /// <summary>
    /// Command whose parameter is typed.
    /// </summary>
    public interface IDelegateCommand<in T> : ICommand
    {
    }
}
