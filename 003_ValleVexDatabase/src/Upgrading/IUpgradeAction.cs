/*
 * Declares code-based upgrade work that runs within an upgrade session.
 */
using NHibernate;

namespace ValleVex.Database.Upgrading
{
    public interface IUpgradeAction
    {
        void Upgrade(ISession session);
    }
}
