/*
 * Declares one update taking a team server port and a host name.
 */
namespace Atlas.Um.TeamServerService.Settings
{
    public interface IServerSettingsService
    {
        void Update(int teamServerPort, string hostName);
    }
}
