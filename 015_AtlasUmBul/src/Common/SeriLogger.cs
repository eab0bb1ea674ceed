/*
 * Adapts the ValleVex logging interface to Serilog by forwarding each call to the Serilog level of
 * the same name. When an exception is given, it goes along as Serilog's exception argument, so
 * sinks render it with its stack trace.
 */
using System;

namespace Atlas.Um.Bul.Common
{
    /// <summary>
    /// Writes to a Serilog logger; each message is logged as it is, not as a message template.
    /// </summary>
    public class SeriLogger : ValleVex.Logging.ILogger
    {
        /// <summary>
        /// The message is passed as a property value, not as the template, so braces in it are
        /// never read as placeholders. The :l format writes a string property without the quotes
        /// Serilog would otherwise add.
        /// </summary>
        private const string Template = "{Message:l}";
        private readonly Serilog.ILogger _logger;

        public SeriLogger(Serilog.ILogger logger)
        {
            _logger = logger;
        }

        public void Fatal(string message, Exception exception)
        {
            _logger.Fatal(exception, Template, message);
        }

        public void Error(string message, Exception exception)
        {
            _logger.Error(exception, Template, message);
        }

        public void Warning(string message, Exception exception)
        {
            _logger.Warning(exception, Template, message);
        }

        public void Warning(string message)
        {
            _logger.Warning(Template, message);
        }

        public void Information(string message)
        {
            _logger.Information(Template, message);
        }

        public void Trace(string message)
        {
            // Serilog has no Trace level, so trace messages go to Verbose, its lowest level.
            _logger.Verbose(Template, message);
        }

        public void Debug(string message, Exception exception)
        {
            _logger.Debug(exception, Template, message);
        }

        public void Debug(string message)
        {
            _logger.Debug(Template, message);
        }
    }
}
