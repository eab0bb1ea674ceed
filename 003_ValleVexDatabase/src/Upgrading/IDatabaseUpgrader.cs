/*
 * Declares the single entry point that runs a database upgrade.
 */
namespace ValleVex.Database.Upgrading
{
    public interface IDatabaseUpgrader
    {
        void Upgrade();
    }
}
