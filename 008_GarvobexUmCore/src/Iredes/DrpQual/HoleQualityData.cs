/*
 * Holds the quality record of one drilled hole inside DrillQuality. The Hole itself is a plain
 * member; boom id, timing, start and end times, auto mode, average penetration, status, bolt
 * information and stop count are MaybeElement values starting as Nothing. Timing, modes and bolt
 * data nest the HoleTimingData, AutoMode and BoltInformation types.
 */
using Garvobex.Um.Core.Iredes.DrillRig;
using System;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class HoleQualityData
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public Hole Hole { get; set; }

        /// <summary>
        /// BoomId is a string here, while BoomSeq in a drill plan keeps it as an int, so matching
        /// the two needs a conversion.
        /// </summary>
        public MaybeElement<string> BoomId { get; set; } =
            MaybeElement<string>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<HoleTimingData> HoleTimingData { get; set; } =
            MaybeElement<HoleTimingData>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<DateTime> StartHoleTime { get; set; } =
            MaybeElement<DateTime>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<DateTime> EndHoleTime { get; set; } =
            MaybeElement<DateTime>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<AutoMode> AutoMode { get; set; } =
            MaybeElement<AutoMode>.Nothing;

        public MaybeElement<string> AvgPenetr { get; set; } =
            MaybeElement<string>.Nothing;

        public MaybeElement<string> Hstatus { get; set; } =
            MaybeElement<string>.Nothing;

        public MaybeElement<BoltInformation> BoltInformation { get; set; } =
            MaybeElement<BoltInformation>.Nothing;

        public MaybeElement<int> NumStops { get; set; } =
            MaybeElement<int>.Nothing;
    }
}
