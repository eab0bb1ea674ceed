/*
 * Finds "drillingmethod:" in the lower-cased equipment info and maps the following word by prefix
 * to Rotary, DownTheHole ("dth") or TopHammer. For example, "DrillingMethod: DTH-xyz" captures
 * "dth" and gives DownTheHole. Null input, no match or any other word gives Unknown.
 */
using System.Text.RegularExpressions;

using ValleVex.Iredes.Entities.Iredes;

namespace ValleVex.Iredes.Services.QualityLogImport
{
    public class DrillMethodParser : IDrillMethodParser
    {
        public DrillMethod Parse(string eqpInfo)
        {
            if (eqpInfo == null) return DrillMethod.Unknown;

            var regex = new Regex("drillingmethod:\\s*(\\w*)");

            var match = regex.Match(eqpInfo.ToLower());

            if (!match.Success) return DrillMethod.Unknown;

            var group = match.Groups[1].Value.ToLower();

            if (group.StartsWith("rotary")) return DrillMethod.Rotary;
            if (group.StartsWith("dth")) return DrillMethod.DownTheHole;
            if (group.StartsWith("tophammer")) return DrillMethod.TopHammer;

            return DrillMethod.Unknown;
        }
    }
}
