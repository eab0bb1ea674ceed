/*
 * Puts Status, Start, Stop and WaitForStatus from System.ServiceProcess.ServiceController behind a
 * replaceable interface.
 */
using System;
using System.ServiceProcess;

namespace Atlas.Um.TeamServerAdministration.Settings
{
    public interface IServiceControllerWrapper
    {
        ServiceControllerStatus Status { get; }
        void Start();
        void Stop();
        void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout);
    }
}
