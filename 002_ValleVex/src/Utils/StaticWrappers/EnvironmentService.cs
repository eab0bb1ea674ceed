/*
 * Puts Environment's static members behind IEnvironmentService. Each member reads the current
 * value on every access.
 */
using System;

namespace ValleVex.Utils.StaticWrappers
{
    public class EnvironmentService : IEnvironmentService
    {    
        public string MachineName { get { return Environment.MachineName; } }
        public Version Version { get { return Environment.Version; } }
        public OperatingSystem OSVersion { get { return Environment.OSVersion; } }
        public string[] GetCommandLineArgs()
        {
            // The first element of the returned array is the program's own name, followed by the
            // arguments.
            return Environment.GetCommandLineArgs();
        }
        public string CurrentDirectory { get { return Environment.CurrentDirectory; } }
    }
}
