namespace ValleVex.Licensing
{
    /// <summary>
    /// The hardware key behind a license; Unknown for licenses without one.
    /// </summary>
    public enum KeyType
    {
        Unknown,
        Rockey,
        Sentinel
    }
}
