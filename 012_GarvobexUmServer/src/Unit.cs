/*
 * A type with no values, so Result<Unit> can report success with nothing returned.
 */
namespace Garvobex.Um.Server;

public struct Unit
{
    public static Unit Value => new Unit();
}
