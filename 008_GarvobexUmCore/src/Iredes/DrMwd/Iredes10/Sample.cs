/*
 * One sample: the time and depth come from the TimeTag and DepthTag attributes, and the measured
 * values are the element's text, kept as an unparsed string.
 */
using System;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd.Iredes10
{
    [XmlRoot(ElementName = "Samples", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Sample
    {
        [XmlAttribute]
        public DateTime TimeTag { get; set; }
        [XmlAttribute]
        public string DepthTag { get; set; }
        [XmlText]
        public string Val { get; set; }
    }
}
