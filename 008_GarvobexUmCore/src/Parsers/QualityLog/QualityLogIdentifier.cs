using System;

namespace Garvobex.Um.Core.Parsers.QualityLog
{
    /// <summary>
    /// Key that matches a round to its quality log; equal when all five values are equal.
    /// </summary>
    public record QualityLogIdentifier(string ReportId, string TunnelFilename, DateTime StartLogDate, DateTime EndLogDate, double SectionNumber);
}
