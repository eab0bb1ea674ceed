/*
 * Builds a PDF section's header from the report document, with a container for temporary files.
 */
using ValleVex.Io.TempFile;
using MigraDocCore.DocumentObjectModel;

namespace ValleVex.Reporting.Pdf
{
    public interface IPdfDocumentHeaderGenerator
    {
        void Generate(IReportDocument reportDocument, Section pdfSection, ITempFilesContainer container);
    }
}
