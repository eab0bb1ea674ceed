/*
 * Decorates another script executor with log entries naming the target version before and after
 * execution. If the inner executor throws, the second entry is skipped, so a start entry without a
 * matching finish entry marks the failing version.
 */
using ValleVex.Logging;
using NHibernate;

namespace ValleVex.Database.Upgrading
{
    public class LoggingScriptExecutor : IUpgradeScriptExecutor
    {
        private readonly IUpgradeScriptExecutor _upgradeScriptExecutor;
        private readonly ILogger _logger;

        public LoggingScriptExecutor(IUpgradeScriptExecutor upgradeScriptExecutor,
                                     ILogger logger)
        {
            _upgradeScriptExecutor = upgradeScriptExecutor;
            _logger = logger;
        }

        public void Execute(ISession session, UpgradeScript script)
        {
            _logger.Information($"Updating database to version {script.Version}...");
            _upgradeScriptExecutor.Execute(session, script);
            _logger.Information($"Updated database to version {script.Version}");
        }
    }
}
