/*
 * Controls two Windows services as one pair. Start and stop act on the first service, then on the
 * second only if its refreshed status allows it. Status reports only the first service.
 * WaitForStatus waits on each service in turn, so the total wait can reach twice the timeout.
 */
using System;
using System.ServiceProcess;
namespace Atlas.Um.TeamServerAdministration.Settings
{
  public class ServiceControllerWrapper : IServiceControllerWrapper
  {
    private readonly ServiceController _um10ServiceController;
    private readonly ServiceController _um20ServiceController;

    public ServiceControllerWrapper()
    {
      _um10ServiceController = new ServiceController("UndergroundManager1TeamServer");
      _um20ServiceController = new ServiceController("UndergroundManager");
    }

    public ServiceControllerStatus Status
    {
      get { return _um10ServiceController.Status; }
    }

    public void Start()
    {
      _um10ServiceController.Start();

      // Refresh is needed because ServiceController caches Status from its last query.
      _um20ServiceController.Refresh();

      // Starting a service that is already running throws, so the second service is only started
      // when it is stopped.
      if (_um20ServiceController.Status == ServiceControllerStatus.Stopped)
      {
        _um20ServiceController.Start();
      }
    }

    public void Stop()
    {
      _um10ServiceController.Stop();

      _um20ServiceController.Refresh();
      
      // Likewise, it is stopped only if it is currently running.
      if (_um20ServiceController.Status == ServiceControllerStatus.Running)
      {
        _um20ServiceController.Stop();
      }
    }

    public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
    {
      _um10ServiceController.WaitForStatus(desiredStatus, timeout);
      _um20ServiceController.WaitForStatus(desiredStatus, timeout);
    }
  }
}
