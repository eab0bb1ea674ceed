/*
 * Declares one query reporting whether the process runs in developer mode.
 */
namespace Atlas.Um.TeamServerService
{
    public interface IRuntimeEnvironment
    {
        bool IsDeveloperMode();
    }
}
