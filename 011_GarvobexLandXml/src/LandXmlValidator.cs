using System.Collections.Generic;
using System.Xml.Linq;
using ValleVex;

namespace Garvobex.LandXml
{
    /// <summary>
    /// No LandXML schema ships, so the check is that the root element is LandXML.
    /// </summary>
    public class LandXmlValidator : ILandXmlValidator
    {
        public Maybe<ValidationErrors> Validate(XDocument document)
        {
            var rootName = document.Root?.Name.LocalName;
            if (rootName == "LandXML")
            {
                return Maybe<ValidationErrors>.Nothing;
            }

            return Maybe<ValidationErrors>.Just(new ValidationErrors(new List<string> { $"Root element is '{rootName}', expected 'LandXML'." }));
        }
    }
}
