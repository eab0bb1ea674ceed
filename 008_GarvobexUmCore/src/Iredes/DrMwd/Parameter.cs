/*
 * One parameter description: element text as Value, with Unit and Full taken from attributes of
 * the same names; all three stay strings.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Parameter
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }

        [XmlAttribute]
        public string Full { get; set; }
    }
}
