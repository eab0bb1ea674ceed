namespace ValleVex.Licensing
{
    /// <summary>
    /// Where a license comes from; stored as its number in the offline license file.
    /// </summary>
    public enum LicenseType
    {
        RockeyLocal,
        RockeyNetwork,
        SentinelLocal,
        SentinelNetwork,
        Offline,
        Demo,
        Debug
    }
}
