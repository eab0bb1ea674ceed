/*
 * Builds the segment parsers used for alignment and plan-feature geometry; every parser gets the
 * same injected converter and geometry parser, plus the namespace and step length passed to
 * Create.
 */
using System.Collections.Generic;

namespace Garvobex.LandXml
{
    public class LandXmlElementParsersFactory : ILandXmlElementParsersFactory
    {
        private readonly ILandXml2DGeometriesToBreaklineConverter _landXml2DGeometriesToBreaklineConverter;
        private readonly ILandXmlGeometryParser _landXmlGeometryParser;

        public LandXmlElementParsersFactory(ILandXml2DGeometriesToBreaklineConverter landXml2DGeometriesToBreaklineConverter, ILandXmlGeometryParser landXmlGeometryParser)
        {
            _landXml2DGeometriesToBreaklineConverter = landXml2DGeometriesToBreaklineConverter;
            _landXmlGeometryParser = landXmlGeometryParser;
        }

        public List<ILandXmlAlignmentElementParser> Create(string namespaceName, double stepLength)
        {
            // Every call builds a new list in the order line, curve, spiral; the lines parser
            // tries them in this order and uses the first one whose CanParse accepts a segment.
            return new List<ILandXmlAlignmentElementParser>
            {
                new LandXmlAlignmentLineParser(_landXml2DGeometriesToBreaklineConverter, _landXmlGeometryParser, namespaceName, stepLength),
                new LandXmlAlignmentCurveParser(_landXml2DGeometriesToBreaklineConverter, _landXmlGeometryParser, namespaceName, stepLength),
                new LandXmlAlignmentSpiralParser(_landXml2DGeometriesToBreaklineConverter, _landXmlGeometryParser, namespaceName, stepLength),
            };
        }
    }
}
