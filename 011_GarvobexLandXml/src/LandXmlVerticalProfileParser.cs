/*
 * Builds a vertical profile as a chain of segments in the station/elevation plane. Each ProfAlign
 * child is read as a point with a radius, where a PVI has radius zero. Each segment is joined to
 * the end of the previous one. Where a radius is set, the straight grade is cut short and an arc
 * is inserted, with its tangent points found from the deflection between the incoming and outgoing
 * grades.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    /// <summary>
    /// Turns the first Profile/ProfAlign of an alignment into station/elevation segments: straight
    /// grades between PVIs, and at a CircCurve an arc of its radius tangent to both grades
    /// (clockwise for a crest, counter-clockwise for a sag).
    /// </summary>
    public class LandXmlVerticalProfileParser : ILandXmlVerticalProfileParser
    {
        private readonly ILandXmlGeometryParser _landXmlGeometryParser;

        public LandXmlVerticalProfileParser(ILandXmlGeometryParser landXmlGeometryParser)
        {
            _landXmlGeometryParser = landXmlGeometryParser;
        }

        public Maybe<List<AcLine>> Parse(XElement alignmentElement, string namespaceName)
        {
            // Only the first ProfAlign found under the Profile elements is used.
            var profAlign = alignmentElement.Elements(XName.Get("Profile", namespaceName)).Elements(XName.Get("ProfAlign", namespaceName)).FirstOrDefault();
            if (profAlign == null)
            {
                return Maybe<List<AcLine>>.Nothing;
            }

            var vertices = profAlign.Elements().Select(ParseVertex).ToList();
            var heights = new List<AcLine>();

            for (var i = 1; i < vertices.Count; i++)
            {
                // Each segment starts where the last one ended, so the grade after an arc starts
                // at the arc's end and not at its PVI.
                var previous = heights.Any() ? heights.Last().EndPoint : vertices[0].pvi;
                var (pvi, radius) = vertices[i];

                // The last vertex gets no arc even when it has a radius, because there is no
                // outgoing grade for an arc to be tangent to.
                if (radius == 0 || i == vertices.Count - 1)
                {
                    heights.Add(new AcLine(previous, pvi));
                    continue;
                }

                var directionIn = (pvi - previous).Normalize();
                var directionOut = (vertices[i + 1].pvi - pvi).Normalize();
                // Clamping to 1 stops rounding from handing Acos a value just above 1, which would
                // give NaN.
                var deflection = Math.Acos(Math.Min(1, directionIn.DotProduct(directionOut)));
                // For example, grades of +2% and -2% deflect by about 0.04 rad, so a radius of
                // 1000 gives a tangent of 1000 × tan(0.02) ≈ 20 along each grade from the PVI.
                var tangentLength = radius * Math.Tan(deflection / 2);
                var curveStart = pvi - tangentLength * directionIn;
                var curveEnd = pvi + tangentLength * directionOut;
                // With +2% then -2%, Z is 1 × -0.02 - 0.02 × 1 = -0.04, which is negative, so the
                // turn is clockwise, a crest.
                var crest = directionIn.CrossProduct(directionOut).Z < 0;

                heights.Add(new AcLine(previous, curveStart));
                heights.Add(new AcLine(curveStart, curveEnd, radius, crest));
            }

            return Maybe<List<AcLine>>.Just(heights);
        }

        private (AcPoint pvi, double radius) ParseVertex(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "PVI":
                    var (station, elevation) = _landXmlGeometryParser.ParsePvi(element.Value);
                    return (new AcPoint(station, elevation), 0);
                case "CircCurve":
                    var (pvi, radius, _) = _landXmlGeometryParser.ParseCircCurve(element);
                    return (pvi, radius);
                // Any other child type throws, so a single unsupported element fails the whole
                // profile.
                default:
                    throw new LandXmlParseUnsupportedProfAlignTypeException(element.Name.LocalName);
            }
        }
    }
}
