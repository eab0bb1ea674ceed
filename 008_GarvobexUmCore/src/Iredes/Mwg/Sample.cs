/*
 * One measured sample: the TimeTag attribute is parsed as a DateTime and the element text is kept
 * unparsed as a string.
 */
using System;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Mwg
{
    [XmlRoot(ElementName = "Samples", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Sample
    {        
        [XmlAttribute]
        public DateTime TimeTag { get; set; }        
        [XmlText]
        public string Value { get; set; }
    }
}
