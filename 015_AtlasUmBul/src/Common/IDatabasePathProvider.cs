namespace Atlas.Um.Bul.Common
{
    public interface IDatabasePathProvider
    {
        /// <summary>
        /// The team server's database file.
        /// </summary>
        string Um10DatabasePath { get; }
    }
}
