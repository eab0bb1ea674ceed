namespace ValleVex.Licensing
{
    /// <summary>
    /// License option numbers; option 0 licenses the application itself.
    /// </summary>
    public enum TmLicenseOptions
    {
        Application = 0
    }
}
