/*
 * Maps only the GenHead of a DRMWD root element, so a file can be read for its header alone; other
 * child elements have no matching member.
 */
using Garvobex.Um.Core.Iredes.Common;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd
{
    [XmlRoot(ElementName = "DRMWD", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class DrMwdHeader : IredesDocument
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public GenHead GenHead { get; set; }
    }
}
