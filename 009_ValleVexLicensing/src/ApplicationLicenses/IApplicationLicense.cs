/*
 * Declares what every license source provides. In the Rockey licenses, Initialize closes any open
 * key and then finds and opens one, ReadLicenseData reads the license words and the sublicense
 * count and passes them to SetData, WriteData writes them back, and Close clears IsInitialized.
 */
namespace ValleVex.Licensing.ApplicationLicenses
{
    /// <summary>
    /// A license source: a hardware key, a stored file or a license the host hands in.
    /// </summary>
    public interface IApplicationLicense
    {
        bool Initialize();
        void Reset();
        void Close();
        bool IsInitialized { get; }
        bool IsValid { get; }
        ushort TrialRunsLeft { get; }
        KeyType KeyType { get; }
        uint KeyHardwareId { get; }
        LicenseType LicenseType { get; }
        int PollingTimeoutInMilliseconds { get; }
        void CloneTo(ApplicationLicense applicationLicense);
        void DecrementTrialRunsLeft();
        void WriteData(SublicenseWriteMode sublicenseWriteMode);
        bool HasValidTrialLicense(int optionNumber);
        bool HasUnrestrictedLicense(int optionNumber);
        LicenseCheckStatus GetLicenseStatus(int optionNumber);
        void ReadLicenseData();
        /// <summary>
        /// The Rockey licenses pass the two words read at word 2 * ApplicationNumber and the count
        /// read from module ApplicationNumber.
        /// </summary>
        void SetData(ushort data1, ushort data2, ushort subLicenseAmount);
    }
}
