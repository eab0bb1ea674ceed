/*
 * Adapts an AcSentinel instance to ApplicationLicense: Initialize passes the application number to
 * the Sentinel wrapper, ReadLicenseData and WriteData move the license words through it, and Close
 * releases it. Failed reads and writes throw LicenseException, while a failed Initialize only logs
 * and returns false.
 */
using ValleVex.Licensing.ApplicationLicenses.SentinelLicense;
using ValleVex.Logging;

namespace ValleVex.Licensing.ApplicationLicenses
{
    /// <summary>
    /// A license held on a Sentinel key, local or on the network.
    /// </summary>
    public class SentinelApplicationLicense : ApplicationLicense
    {
        private readonly ILogger _logger;
        private readonly AcSentinel _sentinel = new AcSentinel();

        public SentinelApplicationLicense(ApplicationType applicationType, ILogger logger)
            : base(applicationType)
        {
            _logger = logger;
        }

        public override KeyType KeyType => KeyType.Sentinel;

        /// <summary>
        /// The local or network type is asked of the wrapper on each access rather than stored.
        /// </summary>
        public override LicenseType LicenseType => _sentinel.IsNetworkKey ? LicenseType.SentinelNetwork : LicenseType.SentinelLocal;

        public override uint KeyHardwareId => _sentinel.HardwareId;

        public override bool Initialize()
        {
            IsInitialized = _sentinel.Initialize(ApplicationNumber);
            if (!IsInitialized)
            {
                _logger.Information("No Sentinel key found.");
            }

            return IsInitialized;
        }

        public override void ReadLicenseData()
        {
            // Read yields the two words and the sublicense count, which SetData stores on the base
            // license.
            if (!_sentinel.Read(out var data1, out var data2, out var sublicenseAmount))
            {
                throw new LicenseException("Sentinel key could not be read.");
            }

            SetData(data1, data2, sublicenseAmount);
        }

        public override void WriteData(SublicenseWriteMode sublicenseWriteMode)
        {
            if (!_sentinel.Write(MostSignificantBits, LeastSignificantBits))
            {
                throw new LicenseException("Sentinel key could not be written.");
            }
        }

        public override void Close()
        {
            // IsInitialized is cleared after the release, the same state a failed Initialize
            // leaves.
            _sentinel.Release();
            IsInitialized = false;
        }
    }
}
