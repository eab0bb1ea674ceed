/*
 * One sample holding only a Val child; the time stamp lives in Val's TimeTag attribute.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd.Iredes12Ac
{
    [XmlRoot(ElementName = "Sample", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Sample
    {
        public Val Val { get; set; }
    }
}
