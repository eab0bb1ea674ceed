/*
 * Finds the installed UndergroundManager Windows service through WMI, then rewrites the
 * appsettings.json beside its executable with the team server database path and a listen URL.
 */
using System;
using System.IO;
using System.Management;
using ValleVex;
using ValleVex.Io;
using Atlas.Um.Bul.Common;
using Newtonsoft.Json;

namespace Atlas.Um.TeamServerService.Settings
{
	public class ServerSettingsService : IServerSettingsService
	{
		private readonly IGlobals _globals;
		private readonly IFileGateway _fileGateway;
		private readonly string _serviceName = "Win32_Service.Name='UndergroundManager'";

		public ServerSettingsService(IGlobals globals, IFileGateway fileGateway)
		{
			_globals = globals;
			_fileGateway = fileGateway;
		}

		public void Update(int teamServerPort, string hostName)
		{
			using (var service = new ManagementObject(_serviceName))
			{
				service.Get();

				// PathName may be quoted; trimming the quotes leaves a plain file path.
				var exePath = service["PathName"].ToString().Trim('\"');

				var configFilePath = Path.Combine(Path.GetDirectoryName(exePath) ?? throw new Exception($"Folder path not found: {exePath}"), @"appsettings.json");

				// Parsed as dynamic JSON, so the file must already contain ConnectionStrings.
				dynamic settings = _fileGateway.ReadAllText(configFilePath)
					.Pipe<string, object>(JsonConvert.DeserializeObject);

				settings.ConnectionStrings.Database = GetConnectionString();
				settings.Urls = $"http://{hostName}:{teamServerPort + 1}";

				_fileGateway.WriteText(configFilePath, JsonConvert.SerializeObject(settings, Formatting.Indented ));
			}

			string GetConnectionString()
			{
				return $"DataSource={_globals.Um20TeamServerAllUsersAppDataFolder}\\UM.db";
			}
		}
	}
}
