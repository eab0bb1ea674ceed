/*
 * Builds a LandXML file parser together with all its collaborators. File access goes through a
 * FileGateway whose log output is dropped by NullLogger, and each call to Create returns a new,
 * independent parser graph.
 */
using ValleVex.Io;
using ValleVex.Logging;
using Garvobex.LandXml;

namespace Garvobex.Um.Core
{
    public class LandXmlFileParserFactory : ILandXmlFileParserFactory
    {
        public ILandXmlFileParser Create()
        {
            // global:: resolves names from the root namespace, so Garvobex.LandXml types are used
            // rather than same-named types in this namespace, such as its own LandXmlValidator.
            return new global::Garvobex.LandXml.LandXmlFileParser(

                new FileGateway(new NullLogger()),
              new global::Garvobex.LandXml.LandXmlUnitTranslationFactorFactory(),
              new global::Garvobex.LandXml.LandXmlValidator(),
              new global::Garvobex.LandXml.LandXmlSurfacesParser(
                  new global::Garvobex.LandXml.LandXmlSurfaceParser(),
                  new global::Garvobex.LandXml.LandXmlBreaklineParser()),

              new global::Garvobex.LandXml.LandXmlLinesParser(
                  new global::Garvobex.LandXml.LandXmlGeometryParser(),
                  new global::Garvobex.LandXml.LandXmlElementParsersFactory(
                      new global::Garvobex.LandXml.LandXml2DGeometriesToBreaklineConverter(),
                      new global::Garvobex.LandXml.LandXmlGeometryParser()),

              new global::Garvobex.LandXml.LandXmlVerticalProfileParser(
                  new global::Garvobex.LandXml.LandXmlGeometryParser())));
        }
    }
}
