/*
 * Declares the Run entry point that Program's hosted wrapper calls on start.
 */
namespace Atlas.Um.TeamServerService
{
    public interface ITeamServerService
    {
        void Run();
    }
}
