/*
 * Builds team server services from dependencies handed in once through the constructor. Each
 * Create call returns a new TeamServerService, but every service made here gets the same settings
 * persister, backuper, site repository, file gateway and logger objects, so any state those
 * objects hold is common to all of them.
 */
using Atlas.Um.Bul.Persistence.DatabaseRepositories;
using Atlas.Um.TeamServerService.Backup;
using Atlas.Um.TeamServerService.Settings;
using ValleVex.Io;
using ValleVex.Logging;

namespace Atlas.Um.TeamServerService
{
    public class TeamServerServiceFactory : ITeamServerServiceFactory
    {
        private readonly IServerSettingsPersister _serverSettingsPersister;
        private readonly IBackuper _backuper;
        private readonly SiteDatabaseRepository _siteDatabaseRepository;
        private readonly IFileGateway _fileGateway;
        private readonly ILogger _logger;

        public TeamServerServiceFactory(IServerSettingsPersister serverSettingsPersister, IBackuper backuper,
            SiteDatabaseRepository siteDatabaseRepository, IFileGateway fileGateway, ILogger logger)
        {
            _serverSettingsPersister = serverSettingsPersister;
            _backuper = backuper;
            _siteDatabaseRepository = siteDatabaseRepository;
            _fileGateway = fileGateway;
            _logger = logger;
        }

        /// <summary>
        /// Each call makes a fresh service. The five stored dependencies are passed on as they were
        /// given, including any null.
        /// </summary>
        public ITeamServerService Create()
        {
            return new TeamServerService(_serverSettingsPersister, _backuper, _siteDatabaseRepository, _fileGateway, _logger);
        }
    }
}
