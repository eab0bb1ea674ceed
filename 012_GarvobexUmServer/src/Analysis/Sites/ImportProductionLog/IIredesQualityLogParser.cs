/*
 * Parses an IREDES quality log from a stream into an IredesQualityLog; a file path is passed along
 * with the stream.
 */
using System.IO;
using Garvobex.Um.Core.Parsers.QualityLog.Iredes;

namespace Garvobex.Um.Server.Analysis.Sites.ImportProductionLog
{
    public interface IIredesQualityLogParser
    {
        IredesQualityLog Parse(string filePath, Stream stream);
    }
}
