namespace ValleVex.Licensing.LicenseFailure
{
    /// <summary>
    /// What the failure dialog chose besides retry or cancel.
    /// </summary>
    public enum LicenseResult
    {
        None,
        DemoLicense
    }
}
