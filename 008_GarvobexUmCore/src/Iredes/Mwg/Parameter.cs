/*
 * Maps one Parameter element and keeps only its Full attribute, as raw text.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Mwg
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Parameter
    {        
        [XmlAttribute]
        public string Full { get; set; }
    }
}
