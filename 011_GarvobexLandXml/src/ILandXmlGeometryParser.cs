/*
 * Contract for reading LandXML geometry: plan lines, curves and spirals; a CircCurve as a point,
 * radius and length; PVI text as station and elevation; and an optional start station.
 */
using System.Xml.Linq;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public interface ILandXmlGeometryParser
    {
        LandXmlLineGeometry ParseLine(XElement xElement, string namespaceName);
        LandXmlCurveGeometry ParseCurve(XElement xElement, string namespaceName);
        LandXmlSpiralGeometry ParseSpiral(XElement xElement, string namespaceName);
        (AcPoint circularCenter, double radius, double length) ParseCircCurve(XElement element);
        (double X, double Y) ParsePvi(string value);
        Maybe<double> ParseAccumulatedLengthAtStart(XElement xElement);
    }
}
