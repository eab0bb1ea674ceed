/*
 * Maps an auto-mode element's text, ignoring case: "0" or "false" gives Manual, "1" or "true"
 * gives Automatic, and any other text or a null element gives Unspecified.
 */
using System.Xml.Linq;

using ValleVex.Iredes.Entities;

namespace ValleVex.Iredes.Services.QualityLogImport
{
    public class AutoModeParser : IAutoModeParser
    {
        public AutoMode Parse(XElement rootElement)
        {
            string autoMode = rootElement?.Value.ToUpperInvariant();

            if (autoMode == "0" || autoMode == "FALSE")
            {
                return AutoMode.Manual;
            }

            if (autoMode == "1" || autoMode == "TRUE")
            {
                return AutoMode.Automatic;
            }

            return AutoMode.Unspecified;
        }
    }
}
