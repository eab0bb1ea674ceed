/*
 * Holds optional per-hole data: a drill bit number, void detection count and limits, expand
 * status, injected mass and two cartridge counts. Every member is a MaybeElement starting as
 * Nothing; counts are ints, the two limits are small value-with-unit types, and InjectedMass stays
 * a string.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class HoleOptions
    {
        public MaybeElement<int> DrillBitNumber { get; set; } =
            MaybeElement<int>.Nothing;

        public MaybeElement<int> NoOfDetectedVoids { get; set; } =
            MaybeElement<int>.Nothing;

        public MaybeElement<VoidDetectionPenetrLimit> VoidDetectionPenetrLimit
        { get; set; } = MaybeElement<VoidDetectionPenetrLimit>.Nothing;

        public MaybeElement<VoidDetectionSizeLimit> VoidDetectionSizeLimit
        { get; set; } = MaybeElement<VoidDetectionSizeLimit>.Nothing;

        public MaybeElement<int> ExpandStatus { get; set; } =
            MaybeElement<int>.Nothing;

        public MaybeElement<string> InjectedMass { get; set; } =
            MaybeElement<string>.Nothing;

        public MaybeElement<int> NoOfRecinCartridgeType1 { get; set; } =
            MaybeElement<int>.Nothing;

        public MaybeElement<int> NoOfRecinCartridgeType2 { get; set; } =
            MaybeElement<int>.Nothing;
    }
}
