/*
 * Holds five mode values for a hole, each a plain string read as is: PosMode, AnchoringMode,
 * CollaringMode, DrillMode and ActivationMode.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class AutoMode
    {
        public string PosMode { get; set; }

        public string AnchoringMode { get; set; }

        public string CollaringMode { get; set; }

        public string DrillMode { get; set; }

        public string ActivationMode { get; set; }
    }
}
