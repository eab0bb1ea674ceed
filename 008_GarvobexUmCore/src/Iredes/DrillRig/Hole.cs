/*
 * Maps one drill hole, the same type used both in a drill plan's Hole list and in each hole
 * quality record. Id, start point and end point are plain members, while name, type, bit,
 * diameter, options, roll angle and the two MWD flags are MaybeElement values starting as Nothing.
 */
using Garvobex.Um.Core.Iredes.Common;
using Garvobex.Um.Core.Iredes.DrpQual;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrillRig
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Hole
    {
        public string HoleId { get; set; }

        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        public MaybeElement<string> HoleName { get; set; } =
            MaybeElement<string>.Nothing;

        public MaybeElement<string> TypeOfHole { get; set; } =
            MaybeElement<string>.Nothing;

        public MaybeElement<string> DrBitType { get; set; } =
            MaybeElement<string>.Nothing;

        public MaybeElement<string> DrillBitDia { get; set; } =
            MaybeElement<string>.Nothing;

        /// <summary>
        /// Only HoleOptions names its namespace explicitly; the other members use XmlSerializer's
        /// default for their element namespace.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<HoleOptions> HoleOptions { get; set; } =
            MaybeElement<HoleOptions>.Nothing;

        public MaybeElement<string> RollAngle { get; set; } =
            MaybeElement<string>.Nothing;

        public MaybeElement<bool> MwdOn { get; set; } =
            MaybeElement<bool>.Nothing;

        public MaybeElement<bool> ActivateMwd { get; set; } =
            MaybeElement<bool>.Nothing;
    }
}
