/*
 * Lists planning error kinds: a common HTTP error, a bad tunnel line, and not-found cases.
 */
namespace Garvobex.Um.Server.Planning;

public enum Error
{
    CommonHttpError,
    TunnelLineMustHaveTwoCoordinates,
    SiteNotFound,
    TunnelNotFound,
    FixPointNotFound,
    NoTunnelsFound
}
