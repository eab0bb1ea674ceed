/*
 * Same shape as VoidDetectionPenetrLimit: element text as Value and the Unit attribute as Unit,
 * both unparsed strings.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class VoidDetectionSizeLimit
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }
    }
}
