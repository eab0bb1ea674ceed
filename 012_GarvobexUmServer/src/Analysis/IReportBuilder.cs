/*
 * Builds a report from a sequence of sheets and returns it as a stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Garvobex.Um.Server.Analysis
{
    public interface IReportBuilder
    {
        Stream Create(IEnumerable<Sheet> sheets);
    }
}
