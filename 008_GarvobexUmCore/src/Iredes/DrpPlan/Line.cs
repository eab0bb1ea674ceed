/*
 * Maps one segment of a line table: start and end points, a segment id, an InvertedRadius kept as
 * raw text, and an optional link number starting as Nothing.
 */
using Garvobex.Um.Core.Iredes.Common;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpPlan
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Line
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public Point StartPoint { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public Point EndPoint { get; set; }

        /// <summary>
        /// LineSegId binds as an int, so non-integer text in that element fails deserialization.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public int LineSegId { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public string InvertedRadius { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public MaybeElement<int> LinkNumber { get; set; } =
            MaybeElement<int>.Nothing;
    }
}
