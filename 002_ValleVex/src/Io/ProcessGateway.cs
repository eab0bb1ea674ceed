/*
 * Starts a process for a path with Process.Start and turns any failure into a logged error naming
 * the path and a false result.
 */
using System;
using System.Diagnostics;
using ValleVex.Logging;

namespace ValleVex.Io
{
    public class ProcessGateway : IProcessGateway
    {
        private readonly ILogger _logger;

        public ProcessGateway(ILogger logger)
        {
            _logger = logger;
        }

        public bool TryStart(string path)
        {
            try
            {
                // The returned Process is discarded, so true only means the call did not throw.
                Process.Start(path);
                return true;
            }
            catch (Exception e)
            {
                _logger.Error("TryStart failed for path: " + path, e);
                return false;
            }
        }
    }
}
