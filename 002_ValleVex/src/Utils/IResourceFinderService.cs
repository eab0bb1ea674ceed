/*
 * Declares a settable Assembly and a lookup by name that returns a Maybe string.
 */
using System.Reflection;

namespace ValleVex.Utils
{
    public interface IResourceFinderService
    {
        Assembly Assembly{ get; set; }
        Maybe<string> FindResource(string name);
    }
}
