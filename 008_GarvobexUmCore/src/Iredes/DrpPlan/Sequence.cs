/*
 * One step in a boom's drilling order: a sequence number, the hole it names by its HoleId string,
 * and an optional roll angle starting as Nothing.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpPlan
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Sequence
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public int SeqNum { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public string HoleId { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<string> RollAngle { get; set; } =
            MaybeElement<string>.Nothing;
    }
}
