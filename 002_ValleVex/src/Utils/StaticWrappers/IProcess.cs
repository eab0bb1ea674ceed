/*
 * Declares a factory that creates IProcess instances, a disposable process abstraction with
 * StartInfo, MainModule and Start, and a service for the current process and its file path.
 */
using System;
using System.Diagnostics;

namespace ValleVex.Utils.StaticWrappers
{
    public interface IProcessFactory
    {
        IProcess Create();
    }

    public interface IProcess : IDisposable
    {
        ProcessStartInfo StartInfo { get; set; }        
        ProcessModule MainModule { get; }        
        bool Start();
    }

    public interface IProcessService
    {
        IProcess GetCurrentProcess();
        string GetCurrentProcessFilePath();
    }
}
