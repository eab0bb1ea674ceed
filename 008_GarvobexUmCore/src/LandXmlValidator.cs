/*
 * Adapts the library LandXML validator to this namespace's interface, passing its Maybe through
 * and wrapping any error strings in ValidationErrors.
 */
using System.Linq;
using System.Xml.Linq;
using ValleVex;

namespace Garvobex.Um.Core
{
    public class LandXmlValidator : ILandXmlValidator
    {
        public Maybe<ValidationErrors> Validate(XDocument document)
        {
            return new global::Garvobex.LandXml.LandXmlValidator().Validate(document)
                .Map(errors => new ValidationErrors(from x in errors select x));
        }
    }
}
