/*
 * Declares loading ServerSettings from a file and saving them back to one.
 */
namespace Atlas.Um.TeamServerService.Settings
{
    public interface IServerSettingsPersister
    {
        ServerSettings LoadFromFile();
        void SaveToFile(ServerSettings settings);
    }
}
