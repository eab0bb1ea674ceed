/*
 * Declares reading the stored schema version, if any, and recording a new one.
 */
using NHibernate;

namespace ValleVex.Database.Upgrading
{
    public interface IDatabaseVersioner
    {
        Maybe<int> GetVersion(ISession session);

        void SetVersion(ISession session, int version);
    }
}
