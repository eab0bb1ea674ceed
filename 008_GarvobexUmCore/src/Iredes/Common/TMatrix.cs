/*
 * Holds a transform matrix as a list of Col entries, written as repeated Col elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Common
{
    public class TMatrix
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public List<Col> Col { get; set; }
    }
}
