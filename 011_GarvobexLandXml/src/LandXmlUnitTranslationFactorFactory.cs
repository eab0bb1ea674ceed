using System.Linq;
using System.Xml.Linq;

namespace Garvobex.LandXml
{
    /// <summary>
    /// Reads Units/Metric or Units/Imperial linearUnit: feet give 0.3048, anything else
    /// (metres, or no Units element) 1.
    /// </summary>
    public class LandXmlUnitTranslationFactorFactory : ILandXmlUnitTranslationFactorFactory
    {
        public double Get(XDocument doc, string namespaceName)
        {
            var linearUnit = doc.Root?.Elements(XName.Get("Units", namespaceName)).Elements()
                .Select(x => x.Attribute("linearUnit")?.Value)
                .FirstOrDefault();

            return linearUnit == "foot" || linearUnit == "USSurveyFoot" ? 0.3048 : 1;
        }
    }
}
