/*
 * Supplies a logger that keeps the messages of errors logged through ILogger, and a uniquely named
 * temporary folder that Dispose deletes along with its contents.
 */
using ValleVex.Logging;

namespace ValleVex.Tests.Io
{
    /// <summary>
    /// Records the error messages it is given.
    /// </summary>
    public class TestLogger : NullLogger, ILogger
    {
        public List<string> Errors { get; } = new List<string>();

        /// <summary>
        /// Explicit re-implementation, so only calls made through ILogger are recorded, and the
        /// exception is dropped.
        /// </summary>
        void ILogger.Error(string message, Exception exception) => Errors.Add(message);
    }

    public sealed class TempFolder : IDisposable
    {
        public string Path { get; } = Directory.CreateTempSubdirectory("vallevex-tests").FullName;

        /// <summary>
        /// Qualified because the Path property hides System.IO.Path here.
        /// </summary>
        public string File(string name) => System.IO.Path.Combine(Path, name);

        public void Dispose() => Directory.Delete(Path, true);
    }
}
