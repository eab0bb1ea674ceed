/*
 * Declares environment values as members: machine name, version, OS version, command-line
 * arguments and current directory.
 */
using System;

namespace ValleVex.Utils.StaticWrappers
{
    public interface IEnvironmentService
    {
        string MachineName { get; }
        Version Version { get; }
        OperatingSystem OSVersion { get; }
        
        string[] GetCommandLineArgs();
        string CurrentDirectory { get; }
    }
}
