/*
 * Creates a progress view model bound to a new progress dialog on each call.
 */
namespace Atlas.Um.TeamServerAdministration.ProgressbarDialog
{
  public class ProgressbarFactory : IProgressbarFactory
  {
    public ProgressbarViewModel Create()
    {
      return new ProgressbarViewModel(new ProgressBarDialog());
    }
  }
}
