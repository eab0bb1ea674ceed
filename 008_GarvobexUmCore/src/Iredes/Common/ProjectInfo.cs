/*
 * Maps the optional project block of GenHead: a signature and a comment, each wrapped in
 * MaybeElement and Nothing until a value is supplied.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Common
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml")]
    public class ProjectInfo
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public MaybeElement<string> Signature { get; set; } =
            MaybeElement<string>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public MaybeElement<string> Comment { get; set; } =
            MaybeElement<string>.Nothing;
    }
}
