/*
 * Contract for reading a document's plan features and alignments into line models, given the
 * factor that turns file units into metres.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Garvobex.LandXml
{
    public interface ILandXmlLinesParser
    {
        IEnumerable<LandXmlLinesModel> ParsePlanFeatures(XDocument doc, string namespaceName, double unitTranslationFactor);
        IEnumerable<LandXmlLinesModel> ParseAlignment(XDocument doc, string namespaceName, double unitTranslationFactor);
    }
}
