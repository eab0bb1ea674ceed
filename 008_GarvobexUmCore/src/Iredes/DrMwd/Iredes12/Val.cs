/*
 * Wraps a sample's value text; Content receives the element's text as an unparsed string.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd.Iredes12
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Val
    {
        [XmlText]
        public string Content { get; set; }
    }
}
