/*
 * License stored as encrypted text in a per-user, per-assembly isolated storage file, or at a
 * given path. Once Encryptor decrypts it, the text has four lines: a space-separated license
 * string, the last access time, the expiry date and a machine identification hash. IsValid needs
 * the current time to lie strictly between LastAccessTime and ExpireDate. A license read from a
 * file must also match a hash of the machine name, the OS version, and WMI's processor count and
 * memory. A shared static lock serializes all file access across instances. A failed read deletes
 * the isolated-storage file, and a WMI failure during a write deletes the file being written.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Management;
using System.Text;

using ValleVex.Logic;
using ValleVex.Logic.ImportExport;
using ValleVex.Logic.Security;

namespace ValleVex.Licensing.ApplicationLicenses
{
  public class OfflineApplicationLicense : ApplicationLicense
  {
    public const string LicenceFileName = "OfflineApplicationLicense.dat";
    public const int ValidityPeriodInDays = 30;
    /// <summary>
    /// Static, so every instance in the process shares it. C# lock is reentrant, so nested calls
    /// such as RemoveLicenseFileFromIsolatedStorage inside TryWriteToIsolatedStorage do not
    /// deadlock.
    /// </summary>
    private static readonly object Lock = new object();
    private string _readMachineInfoHash;
    /// <summary>
    /// Computed on first use and cached for the instance's lifetime.
    /// </summary>
    private string _machineIdentificationHash;
    private readonly Md5Hasher _md5Hasher = new Md5Hasher();

    public OfflineApplicationLicense(ApplicationType applicationType)
      : base(applicationType)
    {
      Initialize();
      // The base ApplicationType constructor does not set the vector, so the words start at zero
      // here.
      SetData(0, 0, 0);
    }

    public OfflineApplicationLicense(ushort data1, ushort data2, ushort sublicenseAmount) : base(data1, data2, sublicenseAmount)
    {
      Initialize();
    }

    public override bool Initialize()
    {
      // Uses a literal 30, which matches ValidityPeriodInDays.
      ExpireDate = DateTime.Now.AddDays(30);
      LastAccessTime = DateTime.Now;
      return true;
    }

    public override KeyType KeyType => KeyType.Unknown;

    public override LicenseType LicenseType => LicenseType.Offline;

    public override void ReadLicenseData()
    {
      // ReadFromIsolatedStorage throws on failure, so IsInitialized is set only after a successful
      // read.
      ReadFromIsolatedStorage();
      IsInitialized = true;
    }

    public override void WriteData(SublicenseWriteMode sublicenseWriteMode)
    {
      // Ignores the write mode. The isolated-storage path always stamps LastAccessTime with the
      // current time.
      TryWriteToIsolatedStorage();
    }

    public DateTime LastAccessTime { get; set; }
    public DateTime ExpireDate { get; set; }

    public override bool IsValid
    {
      get
      {
        var hasCorrectMachineInfo = true;
        // Licenses built in memory and never read from a file skip the machine check.
        if (HasBeenReadFromFile)
        {
          hasCorrectMachineInfo = _readMachineInfoHash == GetMachineIdentificationHash();
        }
        // Example: last access yesterday and expiry in ten days gives true. If the clock is set
        // back before the stored last access time, the result is false.
        var hasCorrectDate = (LastAccessTime < DateTime.Now) && (DateTime.Now < ExpireDate);
        return hasCorrectMachineInfo && hasCorrectDate;
      }
    }

    public bool HasExpired => DateTime.Now > ExpireDate;

    /// <summary>
    /// Math.Round rounds halves to even, so 2.5 days gives 2. After expiry the value is negative.
    /// </summary>
    public int DaysRemaining => Convert.ToInt32(Math.Round((ExpireDate - DateTime.Now).TotalDays));

    public bool HasBeenReadFromFile => _readMachineInfoHash != null;

    public static bool ExistsOfflineApplicationLicenseInIsolatedStorage
    {
      get
      {
        lock (Lock)
        {
          using (var isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
          {
            return IsolatedStorageHelper.Exists(isolatedStorageFile, LicenceFileName);
          }
        }
      }
    }

    public void ReadFromIsolatedStorage()
    {
      lock (Lock)
      {
        using (var isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
        {
          // FileMode.Open throws if the file is missing. This happens before ReadFromStream, so
          // nothing gets deleted in that case.
          using (var isolatedStorageFileStream = new IsolatedStorageFileStream(LicenceFileName, FileMode.Open, isolatedStorageFile))
          {
            using (var reader = new StreamReader(isolatedStorageFileStream))
            {
              ReadFromStream(reader);
              reader.Close();
              isolatedStorageFileStream.Close();
            }
          }
        }
      }
    }

    public void ReadFromFile(string path)
    {
      lock (Lock)
      {
        using (var reader = new StreamReader(path))
        {
          ReadFromStream(reader);
          reader.Close();
        }
      }
    }
    
    private void ReadFromStream(TextReader reader)
    {
      try
      {
        // Any failure here, whether decryption, fewer than four lines or a bad date, goes to the
        // catch block.
        var decryptedData = Encryptor.Decrypt(reader.ReadToEnd());
        // AppendLine writes Environment.NewLine, which is normalized to '\n' before splitting. The
        // trailing newline yields an empty fifth element that is ignored.
        var lines = decryptedData.Replace(Environment.NewLine, "\n").Split('\n');
        ReadApplicationLicense(lines[0]);
        // Dates are parsed with the current culture, matching how WriteToString formats them.
        LastAccessTime = DateTime.Parse(lines[1], CultureInfo.CurrentCulture);
        ExpireDate = DateTime.Parse(lines[2], CultureInfo.CurrentCulture);
        _readMachineInfoHash = lines[3];
      }
      catch (Exception e)
      {
        reader.Close();
        // Deletes the isolated-storage copy and rethrows as ApplicationException, with the cause
        // as the inner exception.
        RemoveLicenseFileFromIsolatedStorage();
        throw new ApplicationException("Could not read offline license file", e);
      }
    }

    public static void RemoveLicenseFileFromIsolatedStorage()
    {
      if (!ExistsOfflineApplicationLicenseInIsolatedStorage)
      {
        return;
      }
      lock (Lock)
      {
        IsolatedStorageFile.GetUserStoreForAssembly().DeleteFile(LicenceFileName);
      }
    }

    /// <summary>
    /// By the time the machine hash is computed, FileMode.Create has already created or truncated
    /// the file. The catch therefore removes it rather than leaving it empty.
    /// </summary>
    public void TryWriteToIsolatedStorage()
    {
      lock (Lock)
      {
        try
        {
          WriteToIsolatedStorage();
        }
        catch (CannotReadFromWmiException)
        {
          RemoveLicenseFileFromIsolatedStorage();
          throw;
        }
      }
    }

    private void WriteToIsolatedStorage()
    {
      using (var isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
      {
        using (var isolatedStorageFileStream = new IsolatedStorageFileStream(LicenceFileName, FileMode.Create, isolatedStorageFile))
        {
          using (var writer = new StreamWriter(isolatedStorageFileStream))
          {
            WriteToStream(writer, true);
            writer.Close();
            isolatedStorageFileStream.Close();
          }
        }
      }
    }

    public void TryWriteToFile(string path, bool updateLastAccessTime)
    {
      lock (Lock)
      {
        try
        {
          WriteToFile(path, updateLastAccessTime);
        }
        catch (CannotReadFromWmiException)
        {
          // Same pattern for a path: the file File.Create made is deleted before rethrowing.
          File.Delete(path);
          throw;
        }
      }
    }

    private void WriteToFile(string path, bool updateLastAccessTime)
    {
      using (var fileStream = File.Create(path))
      {
        using (var writer = new StreamWriter(fileStream))
        {
          WriteToStream(writer, updateLastAccessTime);
          writer.Close();
          fileStream.Close();
        }
      }
    }
    public void WriteToStream(TextWriter writer, bool updateLastAccessTime)
    {
      if (updateLastAccessTime)
      {
        // The stored LastAccessTime becomes the write time, which later reads compare against the
        // current time in IsValid.
        LastAccessTime = DateTime.Now;
      }

      var textToWrite = Encryptor.Encrypt(WriteToString());
      writer.Write(textToWrite);
    }

    public override bool Equals(object obj)
    {
      if (obj == null || GetType() != obj.GetType())
      {
        return false;
      }
      var offlineApplicationLicense = (OfflineApplicationLicense)obj;

      // Requires the exact runtime type. Sublicense amount, KeyHardwareId and machine hash are not
      // compared. Timestamps only need to be within a second, because the text form keeps whole
      // seconds, so a round-tripped license still compares equal.
      return ApplicationType == offlineApplicationLicense.ApplicationType && MostSignificantBits == offlineApplicationLicense.MostSignificantBits &&
        LeastSignificantBits == offlineApplicationLicense.LeastSignificantBits &&
        AreWithinOneSecond(ExpireDate, offlineApplicationLicense.ExpireDate) && 
        AreWithinOneSecond(LastAccessTime, offlineApplicationLicense.LastAccessTime);
    }

    public override int GetHashCode()
    {
      // Goes through WriteToString, so it computes the machine hash and can throw
      // CannotReadFromWmiException.
      return ToString().GetHashCode();
    }

    public override string ToString()
    {
      return WriteToString();
    }

    /// <summary>
    /// The line order must match the indexes ReadFromStream uses, 0 to 3.
    /// </summary>
    private string WriteToString()
    {
      var returnString = new StringBuilder();
      returnString.AppendLine(CreateApplicationLicenseString());
      returnString.AppendLine(LastAccessTime.ToString(CultureInfo.CurrentCulture));
      returnString.AppendLine(ExpireDate.ToString(CultureInfo.CurrentCulture));
      returnString.AppendLine(GetMachineIdentificationHash());

      return returnString.ToString();
    }

    /// <summary>
    /// The field order must match ReadApplicationLicense. Example: copied-from type 1, hardware id
    /// 123, application type 4 and words 10 and 20 give "1 123 4 10 20".
    /// </summary>
    private string CreateApplicationLicenseString()
    {
      var returnString = new StringBuilder();
      var intCopiedFromLicenseType = (int)CopiedFromLicenseType;
      var intApplicationType = (int)ApplicationType;
      returnString.Append(intCopiedFromLicenseType.ToStringInvariant() + " ");
      returnString.Append(KeyHardwareId.ToString() + " ");
      returnString.Append(intApplicationType.ToStringInvariant() + " ");
      returnString.Append(MostSignificantBits.ToString(CultureInfo.InvariantCulture) + " ");
      returnString.Append(LeastSignificantBits.ToString(CultureInfo.InvariantCulture));

      return returnString.ToString().Trim();
    }

    private string GetMachineIdentificationHash()
    {
      if (_machineIdentificationHash.IsNullOrWhiteSpace())
      {
        CreateMachineIdentificationHash();
      }
      return _machineIdentificationHash;
    }

    /// <summary>
    /// Joins machine name, OS version, and each Win32_ComputerSystem row's processor count and
    /// total memory with " | ", then hashes the result with _md5Hasher. A change in any of these
    /// makes a license read from a file invalid.
    /// </summary>
    private void CreateMachineIdentificationHash()
    {
      var sb = new StringBuilder();

      sb.Append(Environment.MachineName);
      sb.Append(" | ");
      sb.Append(Environment.OSVersion);
      sb.Append(" | ");

      var wmicomputerSystem = new ManagementObjectSearcher("Select NumberOfProcessors, TotalPhysicalMemory from Win32_ComputerSystem");
      ManagementObjectCollection wmiComputerSystemResult;
      try
      {
        wmiComputerSystemResult = wmicomputerSystem.Get();
      }
      catch (Exception ex)
      {
        // Only the query's Get call is wrapped. Its message is passed on in the new exception type
        // that the write methods catch.
        throw new CannotReadFromWmiException(ex.Message);
      }

      foreach (var item in wmiComputerSystemResult)
      {
        sb.Append(item["NumberOfProcessors"]);
        sb.Append(" | ");
        sb.Append(item["TotalPhysicalMemory"]);
      }

      _machineIdentificationHash = (_md5Hasher).ComputeHash(sb.ToString());
    }

    private void ReadApplicationLicense(string applicationLicenseString)
    {
      var parslicenseSectionList = applicationLicenseString.Split(' ');
      var licenseParser = new Parser(parslicenseSectionList);
      CopiedFromLicenseType = (LicenseType)licenseParser.ReadInt();
      KeyHardwareId = licenseParser.ReadUint();
      ApplicationType = (ApplicationType)licenseParser.ReadInt();
      var data1 = licenseParser.ReadInt();
      var data2 = licenseParser.ReadInt();
      // The sublicense amount is not stored in the file, so it always reads back as 0.
      SetData((ushort)data1, (ushort)data2, 0);
    }

    private bool AreWithinOneSecond(DateTime x, DateTime y)
    {
      return Math.Abs((x - y).TotalSeconds) < 1;
    }

    public void Renew()
    {
      // Only changes the in-memory expiry. RenewLicenseInIsolatedStorage is what persists it.
      ExpireDate = DateTime.Now.AddDays(ValidityPeriodInDays);
    }

    public static void RenewLicenseInIsolatedStorage()
    {
      // The Undefined type is replaced by whatever the stored file holds. A missing or unreadable
      // file makes this method throw.
      var offlineApplicationLicense = new OfflineApplicationLicense(ApplicationType.Undefined);
      offlineApplicationLicense.ReadFromIsolatedStorage();
      offlineApplicationLicense.Renew();
      offlineApplicationLicense.TryWriteToIsolatedStorage();
    }
  }
}
