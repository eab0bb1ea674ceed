/*
 * An implementation of IForeignKeyController that adds no members of its own.
 */
namespace Atlas.Um.Bul.Persistence.Infrastructure
{
    public class SqliteForeignKeyController : IForeignKeyController
    {
    }
}
