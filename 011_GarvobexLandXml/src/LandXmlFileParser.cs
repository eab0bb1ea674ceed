/*
 * Reads a LandXML document from a path or a stream and turns it into a terrain model plus a unit
 * translation factor. The whole document is loaded and validated first. Only when validation
 * succeeds are the default namespace and unit factor read and the surface, alignment and
 * plan-feature parsers run with them. A validation failure, or a document with none of the three
 * kinds of content, gives Nothing rather than an exception.
 */
using System.Linq;
using System.Xml.Linq;
using ValleVex.Io;
using ValleVex;

namespace Garvobex.LandXml
{
    public class LandXmlFileParser : ILandXmlFileParser
    {
        private readonly IFileGateway _fileGateway;
        private readonly ILandXmlUnitTranslationFactorFactory _landXmlUnitTranslationFactorFactory;
        private readonly ILandXmlValidator _landXmlValidator;
        private readonly ILandXmlSurfacesParser _landXmlSurfacesParser;
        private readonly ILandXmlLinesParser _landXmlLinesParser;

        public LandXmlFileParser(IFileGateway fileGateway, ILandXmlUnitTranslationFactorFactory landXmlUnitTranslationFactorFactory, ILandXmlValidator landXmlValidator, 
            ILandXmlSurfacesParser landXmlSurfacesParser, ILandXmlLinesParser landXmlLinesParser)
        {
            _fileGateway = fileGateway;
            _landXmlUnitTranslationFactorFactory = landXmlUnitTranslationFactorFactory;
            _landXmlValidator = landXmlValidator;
            _landXmlSurfacesParser = landXmlSurfacesParser;
            _landXmlLinesParser = landXmlLinesParser;
        }

        public Maybe<LandXmlFileContent> Parse(string filePath)
        {
            // The file is opened read-only with read sharing and is disposed once the stream
            // overload returns, so the whole parse happens inside this using block.
            using (var file = _fileGateway.OpenFile(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            {
                return Parse(file);
            }
        }

        public Maybe<LandXmlFileContent> Parse(System.IO.Stream file)
        {
            // XDocument.Load reads the entire stream up front, and malformed XML throws here
            // instead of giving Nothing.
            var xDocument = XDocument.Load(file);
            return 
                _landXmlValidator.Validate(xDocument)
                    .Fold(OnValidationErrors, () =>
                    {
                        var defaultNameSpaceName = DefaultNameSpaceName(xDocument);
                        var unitTranslationFactor = _landXmlUnitTranslationFactorFactory.Get(xDocument, defaultNameSpaceName);

                        return
                            GetTerrainModelFromXml(xDocument, defaultNameSpaceName, unitTranslationFactor)
                                .Map(terrainModel => new LandXmlFileContent(terrainModel, unitTranslationFactor));
                    });

            // The validation errors are discarded, so callers only ever see Nothing.
            Maybe<LandXmlFileContent> OnValidationErrors(ValidationErrors errors)
            {
                return Maybe<LandXmlFileContent>.Nothing;
            }
        }

        private static string DefaultNameSpaceName(XDocument xDocument)
        {
            return xDocument.Root?.GetDefaultNamespace().NamespaceName;
        }

        private Maybe<LandXmlTerrainModel> GetTerrainModelFromXml(XDocument doc, string nameSpace, double unitTranslationFactor)
        {
            // ToList enumerates each parser's top-level sequence now, in the order surfaces,
            // alignments, plan features, so the emptiness check below works on real counts.
            var surfaces = _landXmlSurfacesParser.Parse(doc, nameSpace).ToList();
            var alignments = _landXmlLinesParser.ParseAlignment(doc, nameSpace, unitTranslationFactor).ToList();
            var planFeatures = _landXmlLinesParser.ParsePlanFeatures(doc, nameSpace, unitTranslationFactor).ToList();

            // The result is Nothing only when all three lists are empty; a file with a single plan
            // feature still yields a model.
            if (!surfaces.Any() && !alignments.Any() && !planFeatures.Any())
            {
                return Maybe<LandXmlTerrainModel>.Nothing;
            }

            return Maybe<LandXmlTerrainModel>.Just(new LandXmlTerrainModel(surfaces, alignments, planFeatures));
        }
    }
}
