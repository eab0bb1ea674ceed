/*
 * Fixed license that grants only the Application option and keeps no stored data. Most members
 * return constants or do nothing. HasUnrestrictedLicense stays false until Activate sets
 * IsInitialized, while GetLicenseStatus ignores initialization altogether. With a 1000 ms timeout,
 * LicenseStatusPoller's limit is 1000 / 60000 + 1 = 1 failure.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValleVex.Licensing.ApplicationLicenses
{
  public class DemoApplicationLicense : IActivateableApplicationLicense
  {
    public void Activate()
    {
      IsInitialized = true;
    }

    public int PollingTimeoutInMilliseconds => 1000;

    public bool Initialize()
    {
      return true;
    }
    
    public void Reset() {}

    public void Close() {}

    public bool IsInitialized { get; private set; }
    public bool IsValid => true;
    public ushort TrialRunsLeft => 0;
    public KeyType KeyType => KeyType.Unknown;
    public uint KeyHardwareId => 0;
    public LicenseType LicenseType => LicenseType.Demo;

    public void CloneTo(ApplicationLicense applicationLicense) {}

    public void DecrementTrialRunsLeft() {}

    public void WriteData(SublicenseWriteMode exclude) {}
    public bool HasValidTrialLicense(int optionNumber)
    {
      return false;
    }

    public LicenseCheckStatus GetLicenseStatus(int optionNumber)
    {
      var trialOptions = new List<TmLicenseOptions>
      {
        TmLicenseOptions.Application
      };

      // Any option number other than the integer value of TmLicenseOptions.Application gets
      // NoLicense.
      if (trialOptions.All(x => (int)x != optionNumber))
      {
        return LicenseCheckStatus.NoLicense;
      }
      
      return LicenseCheckStatus.Ok;
    }

    public bool HasUnrestrictedLicense(int optionNumber)
    {
      // Gate on Activate: before it is called, even the Application option reports false here.
      if (!IsInitialized)
      {
        return false;
      }
      return GetLicenseStatus(optionNumber) == LicenseCheckStatus.Ok;
    }

    public void ReadLicenseData()
    {
      return;
    }

    public void SetData(ushort data1, ushort data2, ushort subLicenseAmount)
    {
      return;
    }
  }
}
