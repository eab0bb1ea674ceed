/*
 * Loads every site in one query from a session opened and closed on each call, and returns the
 * finished list.
 */
using System.Collections.Generic;
using System.Linq;
using Atlas.Um.Bul.Entities;
using Atlas.Um.Bul.Persistence.Infrastructure;
using Atlas.Um.Bul.Persistence.Interfaces;
using NHibernate.Linq;

namespace Atlas.Um.Bul.Persistence.DatabaseRepositories
{
    /// <summary>
    /// Reads the sites through SessionFactorySingleton.Factory, which must be set first.
    /// </summary>
    public class SiteDatabaseRepository : ISiteRepository
    {
        public IEnumerable<Site> GetAll()
        {
            using (var session = SessionFactorySingleton.Factory.OpenSession())
            {
                // ToList runs the query while the session is still open; returning the query
                // itself would put off running it until after the session is disposed.
                return session.Query<Site>().ToList();
            }
        }
    }
}
