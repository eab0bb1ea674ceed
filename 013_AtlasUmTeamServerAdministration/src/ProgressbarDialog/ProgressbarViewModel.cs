using System;
using System.Threading.Tasks;
using ValleVex.Threading;
using ValleVex.Wpf.ViewModels;

namespace Atlas.Um.TeamServerAdministration.ProgressbarDialog
{
  public class ProgressbarViewModel : ViewModelBase
  {
    private readonly ProgressBarDialog _view;

    public ProgressbarViewModel(ProgressBarDialog view)
    {
      _view = view;
      _view.ViewModel = this;
    }

    public void PerformAction(Action action, System.Windows.Window owner)
    {
      _view.Owner = owner;
      // The dialog is closed through the invoke handler, because a window may only be closed on
      // its UI thread.
      Task.Factory.StartNew(() => { try { action(); }
        // Close runs even when the action throws, so the modal dialog does not stay open.
        finally { InvokeHandlerSingleton.Instance.Invoke(_view.Close); }
      });
      _view.ShowDialog();
    }
  }
}
