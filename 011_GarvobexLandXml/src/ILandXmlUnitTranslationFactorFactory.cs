using System.Xml.Linq;

namespace Garvobex.LandXml
{
    /// <summary>
    /// Gives the length of one file unit in metres.
    /// </summary>
    public interface ILandXmlUnitTranslationFactorFactory
    {
        double Get(XDocument doc, string namespaceName);
    }
}
