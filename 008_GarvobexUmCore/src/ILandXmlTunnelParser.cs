/*
 * Contract that parses a tunnel from a stream, returning a TunnelParseResult wrapped in Maybe.
 */
using System.IO;
using ValleVex;

namespace Garvobex.Um.Core
{
    public interface ILandXmlTunnelParser
    {
        Maybe<TunnelParseResult> Parse(Stream file);
    }
}
