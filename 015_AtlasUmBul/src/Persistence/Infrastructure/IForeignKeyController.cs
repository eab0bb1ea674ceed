namespace Atlas.Um.Bul.Persistence.Infrastructure
{
    /// <summary>
    /// Switches foreign keys of a SQLite database; both programs register it, nothing calls a
    /// member of it.
    /// </summary>
    public interface IForeignKeyController
    {
    }
}
