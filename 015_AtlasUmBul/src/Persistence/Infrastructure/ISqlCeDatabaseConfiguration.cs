using ValleVex.Database.Infrastructure;

namespace Atlas.Um.Bul.Persistence.Infrastructure
{
    /// <summary>
    /// The team server's SQL Server Compact database.
    /// </summary>
    public interface ISqlCeDatabaseConfiguration : IDatabaseConfiguration
    {
    }
}
