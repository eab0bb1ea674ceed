/*
 * Maps the DRPLrefData block of a DrpPlan, whose only member is an optional TunLineRef string
 * starting as Nothing.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpPlan
{
    [XmlRoot(ElementName = "DRPLrefData", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class DrpLRefData
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<string> TunLineRef { get; set; } =
            MaybeElement<string>.Nothing;
    }
}
