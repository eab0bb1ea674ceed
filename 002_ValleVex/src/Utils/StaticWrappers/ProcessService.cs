/*
 * Exposes the running process through the IProcess wrapper.
 */
using System.Diagnostics;

namespace ValleVex.Utils.StaticWrappers
{
    public class ProcessService : IProcessService
    {
        public string GetCurrentProcessFilePath()
        {
            // MainModule.FileName is the full path of the executable that started this process.
            return GetCurrentProcess().MainModule.FileName;
        }

        /// <summary>
        /// Get the current process
        /// </summary>
        /// <returns>The current process</returns>
        public IProcess GetCurrentProcess()
        {
            // Each call creates a new wrapper.
            return Process.CreateFrom(System.Diagnostics.Process.GetCurrentProcess());
        }
    }
}
