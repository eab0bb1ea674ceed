/*
 * Builds a Surface from a Surface element by putting every point into a dictionary keyed by id.
 * Each face's three ids are then looked up in that dictionary to form a triangle. The surface's
 * points are the dictionary's values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    /// <summary>
    /// Reads a Surface's Definition: Pnts/P ("northing easting elevation", keyed by id) and
    /// Faces/F (three point ids).
    /// </summary>
    public class LandXmlSurfaceParser : ILandXmlSurfaceParser
    {
        public Surface Parse(string namespaceName, XElement surfaceElement)
        {
            var definition = surfaceElement.Element(XName.Get("Definition", namespaceName));
            // A missing Definition, Pnts or Faces gives no elements, so the surface comes out
            // empty instead of failing.
            var pointElements = definition?.Elements(XName.Get("Pnts", namespaceName)).Elements(XName.Get("P", namespaceName)) ?? Enumerable.Empty<XElement>();
            var faceElements = definition?.Elements(XName.Get("Faces", namespaceName)).Elements(XName.Get("F", namespaceName)) ?? Enumerable.Empty<XElement>();

            // Ids must be unique, since a repeated id makes ToDictionary throw; a P without an id
            // gives a null key, which throws as well.
            var points = pointElements.ToDictionary(x => x.Attribute("id")?.Value, x => ParseNumbers(x).ParseLandXmlCoordinate());
            // A face id missing from the points throws KeyNotFoundException, and a face with fewer
            // than three ids throws IndexOutOfRangeException; ids after the third are ignored.
            var faces = faceElements.Select(ParseNumbers)
                .Select(ids => new AcTriangle { Point1 = points[ids[0]], Point2 = points[ids[1]], Point3 = points[ids[2]] })
                .ToList();

            return new Surface(points.Values.ToList(), faces);
        }

        private static string[] ParseNumbers(XElement element)
        {
            // A null separator array splits on any whitespace, and dropping empty entries makes
            // runs of spaces or newlines between numbers harmless.
            return element.Value.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
