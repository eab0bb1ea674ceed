/*
 * Exposes a default local database path and whether a central database license exists.
 */
namespace ValleVex.ManagerUtils
{
    public interface  IApplicationDatabaseHandler
    {
        string DefaultLocalDatabasePath { get; }
        bool HasCentralDatabaseLicense { get; }
    }
}
