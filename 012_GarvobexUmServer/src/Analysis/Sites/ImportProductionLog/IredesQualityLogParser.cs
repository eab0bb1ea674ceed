/*
 * Wraps the static core Iredes quality-log parser behind an injectable interface, forwarding path
 * and stream unchanged.
 */
namespace Garvobex.Um.Server.Analysis.Sites.ImportProductionLog
{
    using System.IO;
    using Core.Parsers.QualityLog.Iredes;

    public class IredesQualityLogParser : IIredesQualityLogParser
    {
        public IredesQualityLog Parse(string filePath, Stream stream)
        {
            return Core.Parsers.QualityLog.Iredes.IredesQualityLogParser.Parse(filePath, stream);
        }
    }
}
