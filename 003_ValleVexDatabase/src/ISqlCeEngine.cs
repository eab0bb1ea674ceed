/*
 * Declares creating a database, upgrading it, and checking whether an upgrade is due.
 */
namespace ValleVex.Database
{
    public interface ISqlCeEngine
    {
        void CreateDatabase();

        void Upgrade();

        bool NeedsToBeUpgraded();
    }
}
