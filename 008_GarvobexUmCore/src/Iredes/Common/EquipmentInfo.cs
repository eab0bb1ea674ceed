/*
 * Describes the equipment named in a document header: manufacturer and type are plain strings,
 * while system version and serial number are wrapped in MaybeElement and start as Nothing until a
 * value is set.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Common
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml")]
    public class EquipmentInfo
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")] public string
            EqpManufact { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public string EqpType { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")] public
            MaybeElement<string> EqpSysVer { get; set; } =
            MaybeElement<string>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public MaybeElement<string> EqpSerNo { get; set; } =
            MaybeElement<string>.Nothing;
    }
}
