/*
 * The three choices the license failure dialog can return.
 */
namespace ValleVex.Licensing.LicenseFailure
{
    public enum LicenseFailureDialogResult
    {
        Cancel,
        Retry,
        Demo
    }
}
