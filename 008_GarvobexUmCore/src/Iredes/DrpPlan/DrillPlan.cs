/*
 * Maps the plan body of a DrpPlan: holes and boom sequences as repeated Hole and BoomSeq elements,
 * plus an optional line table and equipment data that start as Nothing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Garvobex.Um.Core.Iredes.DrillRig;

namespace Garvobex.Um.Core.Iredes.DrpPlan
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class DrillPlan
    {
        [XmlElement(ElementName = "Hole", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<Hole> Holes { get; set; }

        /// <summary>
        /// BoomSeq lists can also come inside EquipmentData's OptionData blocks, so a boom order
        /// may appear in either place.
        /// </summary>
        [XmlElement(ElementName = "BoomSeq", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<BoomSeq> BoomSeqs { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<LineTable> LineTable { get; set; } =
            MaybeElement<LineTable>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<EquipmentData> EquipmentData { get; set; } =
            MaybeElement<EquipmentData>.Nothing;
    }
}
