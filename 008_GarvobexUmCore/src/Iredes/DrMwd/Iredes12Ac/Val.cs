/*
 * Sample value element whose TimeTag attribute gives the sample time and whose text, left
 * unparsed, carries the values.
 */
using System;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd.Iredes12Ac
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Val
    {
        [XmlAttribute]
        public DateTime TimeTag { get; set; }

        [XmlText]
        public string Content { get; set; }
    }
}
