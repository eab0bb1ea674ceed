/*
 * Declares one method returning the executing assembly's location as a string.
 */
namespace Atlas.Um.TeamServerService
{
    public interface IAssemblyWrapper
    {
        string GetExecutingAssemblyLocation();
    }
}
