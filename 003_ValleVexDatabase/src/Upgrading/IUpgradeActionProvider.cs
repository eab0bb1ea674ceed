/*
 * Declares optionally supplying an upgrade action for a given version.
 */
namespace ValleVex.Database.Upgrading
{
    public interface IUpgradeActionProvider
    {
        Maybe<IUpgradeAction> GetUpgradeAction(int version);
    }
}
