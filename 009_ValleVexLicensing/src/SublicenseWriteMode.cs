namespace ValleVex.Licensing
{
    /// <summary>
    /// Whether writing a license back to its key also writes the sublicense count.
    /// </summary>
    public enum SublicenseWriteMode
    {
        Include,
        Exclude
    }
}
