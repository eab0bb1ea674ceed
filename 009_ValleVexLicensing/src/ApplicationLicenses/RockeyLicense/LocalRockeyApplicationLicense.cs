/*
 * Locates and opens a local Rockey key, then marks the license initialized. A missing key yields
 * false, while a key that cannot be opened throws LicenseException with the key's error code.
 */
using ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey;

namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense
{
    public class LocalRockeyApplicationLicense : RockeyApplicationLicenseBase
    {
        /// <summary>
        /// Builds the default operations over AcRockey4nd and chains to the constructor that takes
        /// them.
        /// </summary>
        public LocalRockeyApplicationLicense(ApplicationType    applicationType) :
            this(applicationType, new RockeyOperations(new AcRockey.AcRockey4nd()))
        {
        }

        public LocalRockeyApplicationLicense(ApplicationType applicationType, IRockeyOperations rockeyOperations) :
            base(applicationType, rockeyOperations)
        {
        }

        public override LicenseType LicenseType => LicenseType.RockeyLocal;

        public override bool Initialize()
        {
            base.Initialize();
            // Stays false unless both the find and the open below succeed.
            IsInitialized = false;
            RockeyErrorCode error = RockeyOperations.FindNextKey(true);
            if( !error.Success )
            {
                return false;
            }

            // Opens key 0, the one just found.
            error = RockeyOperations.OpenKey(0);
            if( !error.Success )
            {
                throw new LicenseException( "Rockey error in RY_OPEN", (uint)error.ErrorCode );
            }
            LastKeyErrorCode = Ry4ErrCode.ERR_SUCCESS;
            IsInitialized = true;
            return true;
        }

        public void InitializeNewKey(int moduleNumber, int sublicenseAmount, bool canBeDecreased)
        {
            // The result of Initialize is not checked, so SetModuleAmount runs whether or not a
            // key was found.
            Initialize();
            SetModuleAmount(moduleNumber, sublicenseAmount, canBeDecreased);
        }
    }
}
