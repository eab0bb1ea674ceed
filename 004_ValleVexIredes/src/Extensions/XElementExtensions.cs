/*
 * Wraps the general XML helpers with the two namespaces used here, Iredes and DrillRig, so callers
 * pass only a local element name. The getters built on GetElement turn a missing element into an
 * empty string rather than null. The element getters return whatever the underlying lookup
 * returns. ParsePoint builds a three-coordinate point from the PointX, PointY and PointZ children,
 * in the Iredes namespace unless another namespace is given.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using ValleVex.AcMath;
using ValleVex.Extensions;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Extensions
{
    public static class XElementExtensions
    {
        public static string GetIredesElementValue(this XElement root, string element)
        {
            var value = root.GetElement(IredesNamespaces.Iredes, element);
            // A missing element gives an empty string, so callers that test for blank values treat
            // a missing element and an empty one the same way.
            return value?.Value ?? string.Empty;
        }

        public static string GetDrillRigElementValue(this XElement root, string element)
        {
            var value = root.GetElement(IredesNamespaces.DrillRig, element);
            return value?.Value ?? string.Empty;
        }

        public static IEnumerable<XElement> GetDrillRigChildElements(this XElement root, string elementName)
        {
            return root.GetChildElements(IredesNamespaces.DrillRig + elementName);
        }

        public static IEnumerable<XElement> GetDrillRigElements(this XElement root, string elementName)
        {
            return root.GetElements(IredesNamespaces.DrillRig + elementName);
        }

        public static string GetDrillRigChildElementValue(this XElement root, string elementName)
        {
            return root.GetChildElementValue(IredesNamespaces.DrillRig + elementName);
        }

        /// <summary>
        /// Shares the Iredes namespace with GetIredesElementValue but goes through
        /// GetChildElementValue, so how a missing element is handled depends on that helper.
        /// </summary>
        public static string GetIredesElementChildValue(this XElement root, string elementName)
        {
            return root.GetChildElementValue(IredesNamespaces.Iredes + elementName);
        }

        public static XElement GetDrillRigChildElement(this XElement root, string elementName)
        {
            return root.GetChildElement(IredesNamespaces.DrillRig + elementName);
        }

        public static XElement GetDrillRigElement(this XElement root, string element)
        {
            return root.GetElement(IredesNamespaces.DrillRig, element);
        }

        public static XElement GetIredesElement(this XElement root, string element)
        {
            return root.GetElement(IredesNamespaces.Iredes, element);
        }

        public static AcPoint ParsePoint(this XElement pointElement)
        {
            return pointElement.ParsePoint(IredesNamespaces.Iredes);
        }

        public static AcPoint ParsePoint(this XElement pointElement, XNamespace ns)
        {
            // Also reads Z, unlike the two-coordinate ParseAcPoint in the drill plan parser.
            return new AcPoint
            {
                X = pointElement.GetChildElementValue(ns + "PointX").ParseInvariantDouble(),
                Y = pointElement.GetChildElementValue(ns + "PointY").ParseInvariantDouble(),
                Z = pointElement.GetChildElementValue(ns + "PointZ").ParseInvariantDouble()
            };
        }
    }
}
