/*
 * Possible outcomes of a license check, including trial and missing-key cases.
 */
namespace ValleVex.Licensing
{
    public enum LicenseCheckStatus
    {
        Ok,
        TrialLicense,
        TrialLicenseExpired,
        NoLicense,
        NoHardwareKey,
        UnknownError
    }
}
