namespace Atlas.Um.TeamServerService
{
    /// <summary>
    /// Creates the ITeamServerService instance to run.
    /// </summary>
    public interface ITeamServerServiceFactory
    {
        ITeamServerService Create();
    }
}
