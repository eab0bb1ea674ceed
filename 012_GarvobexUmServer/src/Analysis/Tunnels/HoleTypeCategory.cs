/*
 * Categories of hole types, with Others and Undefined as the two members besides the named kinds.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public enum HoleTypeCategory
    {
        Blast,
        Bolt,
        Injection,
        Others,
        Undefined
    }
}
