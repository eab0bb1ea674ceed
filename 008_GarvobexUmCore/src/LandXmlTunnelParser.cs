/*
 * Reads a LandXML stream and turns its first alignment into a tunnel result. The file parser is
 * built once from the factory and reused for every Parse, and a failed parse passes through as
 * Nothing.
 */
using System.IO;
using System.Linq;
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Io;
using ValleVex.Logging;
using Garvobex.LandXml;
using static ValleVex.CommonExtensions;
using static ValleVex.MaybeExtensions;

namespace Garvobex.Um.Core
{
    public class LandXmlTunnelParser : ILandXmlTunnelParser
    {
        private readonly ILandXmlFileParser _landXmlFileParser;

        public LandXmlTunnelParser(ILandXmlFileParserFactory landXmlFileParserFactory)
        {
            _landXmlFileParser = landXmlFileParserFactory.Create();
        }

        public Maybe<TunnelParseResult> Parse(Stream file)
        {
           return _landXmlFileParser.Parse(file).Map(OnSuccess);
        }

        private static TunnelParseResult OnSuccess(LandXmlFileContent fileContent)
        {
           // First throws when there is no alignment model or no line in it, so the file must
           // contain at least one of each.
           var alignment = fileContent.LandXmlTerrainModel.AlignmentLinesModels.First().Lines.First();

            // An alignment without a name is labelled "Unknown".
            var alignmentName =  alignment.Name.Fold(
                name => name,
                () => "Unknown");

           // Flattens the alignment's lines into one point sequence in order; Select is deferred,
           // so the conversion runs only when the points are enumerated.
           var points = alignment
               .SelectMany(line => line)
               .Select(x => x.ToPoint3D());
            return new TunnelParseResult(alignmentName, points);
        }
    }
}
