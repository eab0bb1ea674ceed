/*
 * Holds the hole ids named by the repeated ToHoleId elements, one string per element, in document
 * order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Mwg
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Impact
    {        
        [XmlElement(ElementName = "ToHoleId", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<string> ToHoleIds { get; set; }
    }
}
