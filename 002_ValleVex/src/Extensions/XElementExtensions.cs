using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ValleVex.Extensions
{
    /// <summary>
    /// Null-tolerant element lookups: a missing element or attribute gives null.
    /// </summary>
    public static class XElementExtensions
    {
        /// <summary>
        /// The first descendant with the name, or null.
        /// </summary>
        public static XElement GetElement(this XElement element, XNamespace ns, string name) =>
            element.Descendants(ns + name).FirstOrDefault();

        public static IEnumerable<XElement> GetElements(this XElement element, XName name) =>
            element.Descendants(name);

        public static XElement GetChildElement(this XElement element, XName name) =>
            element.Element(name);

        public static IEnumerable<XElement> GetChildElements(this XElement element, XName name) =>
            element.Elements(name);

        public static string GetChildElementValue(this XElement element, XName name) =>
            element.Element(name)?.Value;

        public static string GetAttributeValue(this XElement element, XName name) =>
            element.Attribute(name)?.Value;
    }
}
