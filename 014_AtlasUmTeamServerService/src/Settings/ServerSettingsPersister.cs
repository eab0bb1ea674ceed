using System.IO;
using Atlas.Um.Bul.Common;
using ValleVex.Io.Serialization;

namespace Atlas.Um.TeamServerService.Settings
{
    /// <summary>
    /// Keeps the settings in ServerSettings.xml in the team server's all-users folder, which the
    /// service and the admin app share; in developer mode, beside this assembly instead. A missing
    /// file is written with empty settings on the first load.
    /// </summary>
    public class ServerSettingsPersister : IServerSettingsPersister
    {
        private const string FileName = "ServerSettings.xml";
        private readonly IXmlFileSerializer<ServerSettings> _xmlFileSerializer;
        private readonly string _filePath;

        public ServerSettingsPersister(IXmlFileSerializer<ServerSettings> xmlFileSerializer, IGlobals globals,
            IRuntimeEnvironment runtimeEnvironment, IAssemblyWrapper assemblyWrapper)
        {
            _xmlFileSerializer = xmlFileSerializer;
            var folder = runtimeEnvironment.IsDeveloperMode()
                ? Path.GetDirectoryName(assemblyWrapper.GetExecutingAssemblyLocation())
                : globals.Um10TeamServerAllUsersAppDataFolder;
            _filePath = Path.Combine(folder, FileName);
        }

        public ServerSettings LoadFromFile()
        {
            return _xmlFileSerializer.Read(_filePath, new ServerSettings());
        }

        public void SaveToFile(ServerSettings settings)
        {
            _xmlFileSerializer.Write(_filePath, settings);
        }
    }
}
