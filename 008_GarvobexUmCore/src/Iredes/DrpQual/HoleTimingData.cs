/*
 * Holds two optional timing values for a hole, TimePerc and TimeDrill, both kept as raw strings
 * and Nothing until set.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class HoleTimingData
    {
        public MaybeElement<string> TimePerc { get; set; } =
            MaybeElement<string>.Nothing;

        public MaybeElement<string> TimeDrill { get; set; } =
            MaybeElement<string>.Nothing;
    }
}
