/*
 * Polls a license on a background thread by calling ReadLicenseData about once a minute. A
 * LicenseException counts as a failure and a successful read resets the count to zero. When
 * failures in a row reach the limit taken from the license's PollingTimeoutInMilliseconds, the
 * loop ends and ApplicationLicenseLost is raised once.
 */
using System;
using System.Threading;

namespace ValleVex.Licensing.ApplicationLicenses
{
  public class LicenseStatusPoller
  {
    private Thread _pollingThread;
    private IApplicationLicense _license;

    public event Action ApplicationLicenseLost;

    public void StartPolling(IApplicationLicense license)
    {
      _license = license;
      var threadStart = new ThreadStart(PollKey);
      // As a background thread, it does not keep the process alive at shutdown.
      _pollingThread = new Thread(threadStart)
      {
        IsBackground = true
      };
      _pollingThread.Start();
    }

    public void PollKey()
    {
      var failCount = 0;
      // Integer division in whole minutes plus one. Example: 240000 ms gives 5, and any timeout
      // under 60000 ms gives 1.
      var maxFailCount = ((_license.PollingTimeoutInMilliseconds/(60 * 1000)) + 1);
      while (failCount < maxFailCount)
      {
        try
        {
          _license.ReadLicenseData();
          failCount = 0;
        }
        catch (LicenseException)
        {
          failCount++;
        }
        // Sleeps one minute after every attempt, failed or not. With the default limit of 5, loss
        // is reported after about five minutes of failures.
        Thread.Sleep(1 * 60 * 1000);
      }
      // Raised on the polling thread, so handlers run there and not on a UI thread.
      ApplicationLicenseLost?.Invoke();
    }
  }
}
