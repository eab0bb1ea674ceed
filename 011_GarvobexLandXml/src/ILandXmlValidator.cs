/*
 * Returns errors when the document fails the check, and nothing when it passes.
 */
using System.Xml.Linq;
using ValleVex;

namespace Garvobex.LandXml
{
    public interface ILandXmlValidator
    {
        Maybe<ValidationErrors> Validate(XDocument document);
    }
}
