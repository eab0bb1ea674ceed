/*
 * Creates ADO.NET connections and commands; the configuration variant also supplies the
 * FluentNHibernate persistence setup.
 */
using System.Data;
using FluentNHibernate.Cfg.Db;

namespace ValleVex.Database.Infrastructure
{
    public interface IDatabase
    {
        IDbConnection CreateConnection();

        IDbCommand CreateCommand();
    }

    public interface IDatabaseConfiguration : IDatabase
    {
        IPersistenceConfigurer CreatePersistenceConfigurer();
    }
}
