/*
 * Maps the general trailer block carried by DrpQual: the file close time and a checksum kept as
 * the raw string from the XML, with no check done here.
 */
using System;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Common
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml")]
    public class GenTrailer
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")] public
            DateTime FileCloseDate { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public string ChkSum { get; set; }
    }
}
