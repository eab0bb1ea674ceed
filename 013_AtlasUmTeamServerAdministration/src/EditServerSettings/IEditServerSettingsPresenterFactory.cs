/*
 * Factory contract that returns an IEditServerSettingsPresenter from each Create call.
 */
namespace Atlas.Um.TeamServerAdministration.EditServerSettings
{
    public interface IEditServerSettingsPresenterFactory
    {
        IEditServerSettingsPresenter Create();
    }
}
