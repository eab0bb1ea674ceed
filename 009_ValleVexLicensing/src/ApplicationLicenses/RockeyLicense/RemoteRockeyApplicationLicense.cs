using ValleVex.Io;
using ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey;

namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense
{
    /// <summary>
    /// A license on a network Rockey, reached through the license server that the Rockey ini file
    /// (IniPathname) names.
    /// </summary>
    public class RemoteRockeyApplicationLicense : RockeyApplicationLicenseBase
    {
        private readonly FileGateway _fileGateway;
        private readonly RockeyOperations _rockeyOperations;

        public RemoteRockeyApplicationLicense(ApplicationType applicationType, FileGateway fileGateway, RockeyOperations rockeyOperations)
            : base(applicationType, rockeyOperations)
        {
            _fileGateway = fileGateway;
            _rockeyOperations = rockeyOperations;
        }

        public string IniPathname { private get; set; }

        public override LicenseType LicenseType => LicenseType.RockeyNetwork;

        public override bool IsNetworkLicense => true;

        /// <summary>
        /// A missing ini file throws; a failed login or search returns false with its code in
        /// LastKeyErrorCode; a key that is found but cannot be opened throws.
        /// </summary>
        public override bool Initialize()
        {
            base.Initialize();
            if (!_fileGateway.ExistsFile(IniPathname))
            {
                throw new LicenseException("Rockey ini file not found: " + IniPathname);
            }

            var error = _rockeyOperations.Login(IniPathname);
            if (error.Success)
            {
                error = RockeyOperations.FindNextKey(true);
            }

            if (!error.Success)
            {
                LastKeyErrorCode = error.ErrorCode;
                return false;
            }

            error = RockeyOperations.OpenKey(0);
            if (!error.Success)
            {
                throw new LicenseException("Rockey error in RY_OPEN", (uint)error.ErrorCode);
            }

            IsInitialized = true;
            return true;
        }
    }
}
