using NHibernate;

namespace Atlas.Um.Bul.Persistence.Infrastructure
{
    /// <summary>
    /// The session factory of the team server's database, set once at start; the repositories
    /// and the exporter open their sessions from it.
    /// </summary>
    public static class SessionFactorySingleton
    {
        public static ISessionFactory Factory { get; set; }
    }
}
