/*
 * Declares running one upgrade script within a given session.
 */
using NHibernate;

namespace ValleVex.Database.Upgrading
{
    public interface IUpgradeScriptExecutor
    {
        void Execute(ISession session, UpgradeScript script);
    }
}
