/*
 * Maps the general header block that DrMwd, DrMwdHeader, DrpPlan and DrpQual each carry as their
 * GenHead element in the common namespace.
 */
using System;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Common
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml")]
    public class GenHead
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public DateTime FileCreateDate { get; set; }

        /// <summary>
        /// The XML name is IRversion, not the property name, so renaming the property leaves the
        /// XML unchanged.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml",
            ElementName = "IRversion")]
        public string IrVersion { get; set; }

        /// <summary>
        /// Equipment and project blocks start as MaybeElement Nothing rather than null.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public MaybeElement<EquipmentInfo> EquipmentInfo { get; set; } =
            MaybeElement<EquipmentInfo>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public MaybeElement<ProjectInfo> ProjectInfo { get; set; } =
            MaybeElement<ProjectInfo>.Nothing;
    }
}
