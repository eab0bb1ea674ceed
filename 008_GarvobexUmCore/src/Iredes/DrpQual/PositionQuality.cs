/*
 * Holds a SetUpType string and a Coordsystem element carrying a TMatrix; the element name is
 * Coordsystem with a lowercase s, not the property name.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class PositionQuality
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public string SetUpType { get; set; }

        [XmlElement(ElementName = "Coordsystem",
            Namespace = "http://www.iredes.org/xml/DrillRig")]
        public CoordSystem CoordSystem { get; set; }
    }
}
