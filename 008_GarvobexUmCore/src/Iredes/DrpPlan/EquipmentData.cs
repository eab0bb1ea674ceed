/*
 * Binds equipment data whose OptionData child comes in two forms that share an element name but
 * differ in namespace, one in the literal namespace opt and one in the common namespace. Each form
 * has its own class and property, both holding repeated BoomSeq elements, and a file with one form
 * fills only the matching property.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpPlan
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class EquipmentData
    {
        /// <summary>
        /// The namespace is the bare string opt, not a URI; the XML must use exactly this namespace
        /// for this property to match.
        /// </summary>
        [XmlElement(ElementName = "OptionData", Namespace = "opt")]
        public MaybeElement<OptionDataNew> OptionDataNew { get; set; } =
            MaybeElement<OptionDataNew>.Nothing;

        [XmlElement(ElementName = "OptionData",
            Namespace = "http://www.iredes.org/xml")]
        public MaybeElement<OptionDataOld> OptionDataOld { get; set; } =
            MaybeElement<OptionDataOld>.Nothing;
    }

    [XmlRoot(ElementName = "OptionData", Namespace = "opt")]
    public class OptionDataNew
    {
        [XmlElement(ElementName = "BoomSeq", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<BoomSeq> BoomSeqs { get; set; }
    }

    [XmlRoot(ElementName = "OptionData", Namespace = "http://www.iredes.org/xml")]
    public class OptionDataOld
    {
        [XmlElement(ElementName = "BoomSeq", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<BoomSeq> BoomSeqs { get; set; }
    }
}
