/*
 * Factory contract whose Create method returns a ProgressbarViewModel for a progress dialog.
 */
namespace Atlas.Um.TeamServerAdministration.ProgressbarDialog
{
    public interface IProgressbarFactory
    {
        ProgressbarViewModel Create();
    }
}
