// Stand-in for Serilog.Settings.AppSettings: takes the serilog keys of the app's <appSettings> and hands them to Serilog's key-value settings.
using System.Configuration;
using Serilog.Configuration;

namespace Serilog
{
    public static class LoggerConfigurationAppSettingsExtensions
    {
        /// <summary>
        /// Reads the keys "serilog:..." (with a prefix, "prefix:serilog:...") of the application's
        /// configuration file, e.g. serilog:minimum-level, serilog:using:Console and
        /// serilog:write-to:File.path; environment variables in the values are expanded.
        /// </summary>
        public static LoggerConfiguration AppSettings(this LoggerSettingsConfiguration settingConfiguration, string settingPrefix = null)
        {
            var prefix = settingPrefix == null ? "serilog:" : settingPrefix + ":serilog:";
            var appSettings = ConfigurationManager.AppSettings;
            var settings = appSettings.AllKeys
                .Where(key => key.StartsWith(prefix, StringComparison.Ordinal))
                .ToDictionary(key => key.Substring(prefix.Length), key => Environment.ExpandEnvironmentVariables(appSettings[key] ?? ""));
            return settingConfiguration.KeyValuePairs(settings);
        }
    }
}
