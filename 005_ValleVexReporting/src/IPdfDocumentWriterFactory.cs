/*
 * Creates a PDF document writer; the logger is optional and defaults to null.
 */
using ValleVex.Logging;

namespace ValleVex.Reporting
{
    public interface IPdfDocumentWriterFactory
    {
        IPdfDocumentWriter Create(ILogger logger = null);
    }
}
