/*
 * Base class for licenses whose option data is two 16-bit words held in a LicenseBitVector, plus a
 * sublicense count. GetLicenseStatus reads an option's value from the vector and sorts it into
 * unrestricted (3), trial (2, with runs left), expired trial or none. Trial runs live in the
 * vector, and this instance remembers whether it has already consumed one. Subclasses supply
 * Initialize, KeyType and LicenseType and may override the storage hooks, which do nothing here.
 * The ApplicationType constructor leaves the vector unset, so a subclass or caller must call
 * SetData before any option or trial query.
 */
namespace ValleVex.Licensing.ApplicationLicenses
{
  public abstract class ApplicationLicense : IApplicationLicense
  {
    private const ushort TrialLicense = 2;
    private const ushort ValidLicense = 3;
    private LicenseBitVector _licenseBitVector;
    private ushort _sublicenseAmount;

    public abstract bool Initialize();
    public bool IsInitialized { get; protected set; }
    public abstract KeyType KeyType { get; }
    /// <summary>
    /// Defaults to valid; subclasses with their own checks, such as OfflineApplicationLicense,
    /// override it.
    /// </summary>
    public virtual bool IsValid => true;
    public abstract LicenseType LicenseType { get; }
    public ApplicationType ApplicationType { get; set; }
    public virtual uint KeyHardwareId { get; set; }
    /// <summary>
    /// Only set by CloneTo on the target, where it receives the source's LicenseType.
    /// </summary>
    public LicenseType CopiedFromLicenseType { get; protected set; }

    public int ApplicationNumber => (int)ApplicationType;

    /// <summary>
    /// Four minutes. LicenseStatusPoller turns this into a failure limit: 240000 / 60000 + 1 = 5
    /// consecutive failed reads.
    /// </summary>
    public virtual int PollingTimeoutInMilliseconds => 4 * 60 * 1000;

    protected ApplicationLicense(ApplicationType applicationType)
    {
      ApplicationType = applicationType;
    }
    
    protected ApplicationLicense(ushort data1, ushort data2, ushort subLicenseAmount)
    {
      SetData(data1, data2, subLicenseAmount);
    }

    public virtual void Reset()
    {
      IsInitialized = false;
    }

    public void SetData(ushort data1, ushort data2, ushort subLicenseAmount)
    {
      // Builds a fresh vector from the two words each time, so any earlier option or trial-run
      // changes on this instance are replaced.
      _licenseBitVector = new LicenseBitVector(data1, data2);
      SublicenseAmount = subLicenseAmount;
    }

    public bool HasUnrestrictedLicense(int optionNumber)
    {
      return GetOptionValue(optionNumber) == ValidLicense;
    }

    public bool HasValidTrialLicense(int optionNumber)
    {
      // Uses UndecrementedTrialRuns, so the run this instance consumed still counts. Example: with
      // TrialRunsLeft at 1, DecrementTrialRunsLeft drops it to 0, yet this returns true because 0
      // + 1 > 0.
      return GetOptionValue(optionNumber) == TrialLicense && UndecrementedTrialRuns > 0;
    }

    public ushort TrialRunsLeft
    {
      get { return _licenseBitVector.TrialRunsLeft; }
      set { _licenseBitVector.TrialRunsLeft = value;  }
    }

    /// <summary>
    /// Adds back the single run this instance took, so an instance that consumed the last run is
    /// not treated as out of runs.
    /// </summary>
    private int UndecrementedTrialRuns => HasDecrementedTrialRuns ? TrialRunsLeft + 1 : TrialRunsLeft;

    private bool HasDecrementedTrialRuns { get; set; }

    public void DecrementTrialRunsLeft()
    {
      // Lowers the count at most once per instance and never below zero. This avoids a ushort
      // wrapping from 0 to 65535.
      if (!HasDecrementedTrialRuns && TrialRunsLeft > 0)
      {
        HasDecrementedTrialRuns = true;
        TrialRunsLeft--;
      }
    }

    public ushort SublicenseAmount
    {
      get
      {
        // Both accessors lock on the instance, so reads and writes of the count from different
        // threads are serialized.
        lock (this)
        {
          return _sublicenseAmount;
        }
      }
      set
      {
        lock (this)
        {
          _sublicenseAmount = value;
        }
      }
    }

    public bool HasExpiredTrialLicense(int optionNumber)
    {
      // Checks the raw count, so it is also true right after this instance spent the last run.
      // GetLicenseStatus tests the valid-trial case first, so that instance still gets
      // TrialLicense.
      return GetOptionValue(optionNumber) == TrialLicense && TrialRunsLeft == 0;
    }

    public int GetOptionValue(int optionNumber)
    {
      return _licenseBitVector.GetOptionValue(optionNumber);
    }

    public void SetOptionValue(int optionNumber, int value)
    {
      _licenseBitVector.SetOptionValue(optionNumber, value);
    }

    public virtual void WriteData(SublicenseWriteMode sublicenseWriteMode)
    {
    }

    public virtual void ReadLicenseData()
    {
    }

    protected ushort MostSignificantBits => _licenseBitVector.MostSignificantBits;

    protected ushort LeastSignificantBits => _licenseBitVector.LeastSignificantBits;

    /// <summary>
    /// The order of checks decides the result. Example: an option with value 2 and TrialRunsLeft 0
    /// after this instance decremented from 1 matches both trial checks, and the earlier one
    /// returns TrialLicense.
    /// </summary>
    public LicenseCheckStatus GetLicenseStatus(int optionNumber)
    {
      if (HasUnrestrictedLicense(optionNumber))
      {
        return LicenseCheckStatus.Ok;
      }
      if (HasValidTrialLicense(optionNumber))
      {
        return LicenseCheckStatus.TrialLicense;
      }
      if (HasExpiredTrialLicense(optionNumber))
      {
        return LicenseCheckStatus.TrialLicenseExpired;
      }
      return LicenseCheckStatus.NoLicense;
    }
    
    public virtual void Close() {}

    public virtual ushort ReadSublicenseAmount()
    {
      return 0;
    }

    public virtual ushort ReadInstallationCounter()
    {
      return 0;
    }

    // ReSharper disable once UnusedParameter.Global
    public virtual void WriteInstallationCounter(ushort value)
    {
    }

    public virtual bool IsNetworkLicense => false;
    public virtual bool IsLocalLicense => false;

    public override bool Equals(object obj)
    {
      // Accepts any ApplicationLicense subclass. It compares the application type, both data words
      // and the sublicense amount, but not KeyHardwareId.
      if (!(obj is ApplicationLicense applicationLicense))
      {
        return false;
      }

      return ApplicationType == applicationLicense.ApplicationType &&
        MostSignificantBits == applicationLicense.MostSignificantBits &&
        LeastSignificantBits == applicationLicense.LeastSignificantBits &&
        SublicenseAmount == applicationLicense.SublicenseAmount;
    }

    public override int GetHashCode()
    {
      // Hashes the sum of the two words, so equal licenses always get equal hashes. Different word
      // pairs with the same sum, such as 1+2 and 2+1, also collide.
      return (MostSignificantBits + LeastSignificantBits).GetHashCode();
    }

    public void CloneTo(ApplicationLicense applicationLicense)
    {
      // Passes the words through SetData, so the target gets its own new vector rather than
      // sharing this one.
      applicationLicense.SetData(MostSignificantBits, LeastSignificantBits, SublicenseAmount);
      applicationLicense.ApplicationType = ApplicationType;
      applicationLicense.KeyHardwareId = KeyHardwareId;
      // Marks the copy with this license's type, not with this instance's own
      // CopiedFromLicenseType.
      applicationLicense.CopiedFromLicenseType = LicenseType;
    }

    public virtual bool IsUsingSublicenses => IsApplicationUsingSublicenses(ApplicationType);

    protected static bool IsApplicationUsingSublicenses(ApplicationType applicationType)
    {
      switch (applicationType)
      {
        case ApplicationType.GroutManager: return true;
        case ApplicationType.TunnelManager: return true;
        case ApplicationType.OreManagerLite: return true;
        case ApplicationType.RocManager: return true;
        case ApplicationType.TunnelManagerLite: return false;
        case ApplicationType.RcsTrainer: return true;
        case ApplicationType.Rcs3AccessControlManager: return false;
        case ApplicationType.CareForMining: return false;
        case ApplicationType.DiarotWize: return true;
        case ApplicationType.BppLight: return false;
        case ApplicationType.CBT: return false;
        case ApplicationType.AcProMaint: return false;
        case ApplicationType.ServiceTools: return true;
      }
      // Any application type not listed above falls through to false.
      return false;
    }
  }
}
