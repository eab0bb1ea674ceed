/*
 * Declares no members; DatabaseRepositoryConvention binds it only to a SiteDatabaseRepository that
 * implements it.
 */
namespace Atlas.Um.Bul.Persistence.Interfaces
{
    public interface ISiteRepository
    {
    }
}
