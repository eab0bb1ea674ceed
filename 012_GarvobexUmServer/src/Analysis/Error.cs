/*
 * Error kinds for analysis work: HTTP failure, missing tunnels, sites, scans or points, CSV
 * parsing faults, duplicate scans or rounds, and unsupported or invalid files.
 */
namespace Garvobex.Um.Server.Analysis
{
    public enum Error
    {
        CommonHttpError,
        TunnelNotFound,
        NoSuchMwdParameterIndex,
        SectionOutOfTunnelBounds,
        SiteNotFound,
        InvalidLineEnding,
        InvalidCsvRowDefinition,
        MissingEndQuote,
        InvalidCharacter,
        ProfileScanAlreadyExists,
        NoPointsFound,
        ProfileScanNotFound,
        InvalidFile,
        NoMatchingTunnelFound,
        FileTypeNotSupported,
        RoundAlreadyExists
    }
}
