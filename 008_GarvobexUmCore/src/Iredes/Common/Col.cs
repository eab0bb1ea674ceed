/*
 * Holds one column of a transform matrix as four doubles, bound to child elements named x, y, z
 * and w; TMatrix lists these as repeated Col elements.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Common
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml")]
    public class Col
    {
        [XmlElement(ElementName = "x")]
        public double X { get; set; }
        [XmlElement(ElementName = "y")]
        public double Y { get; set; }
        [XmlElement(ElementName = "z")]
        public double Z { get; set; }
        [XmlElement(ElementName = "w")]
        public double W { get; set; }
    }
}
