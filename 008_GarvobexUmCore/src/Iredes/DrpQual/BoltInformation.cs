/*
 * Describes an installed bolt: type, integer length, and install start and stop times are plain
 * members, while grout water ratio and material are optional strings starting as Nothing.
 */
using System;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class BoltInformation
    {
        public string BoltType { get; set; }

        public int BoltLength { get; set; }

        public DateTime BoltInstStart { get; set; }

        public DateTime BoltInstStop { get; set; }

        public MaybeElement<string> GroutWaterRatio { get; set; } =
            MaybeElement<string>.Nothing;

        public MaybeElement<string> BoltMaterial { get; set; } =
            MaybeElement<string>.Nothing;
    }
}
