/*
 * Fills the footer of a MigraDocCore PDF section from the write parameters. It uses the given
 * regular and bold fonts and a container for temporary files.
 */
using ValleVex.Io.TempFile;
using MigraDocCore.DocumentObjectModel;

namespace ValleVex.Reporting.Pdf
{
    public interface IPdfDocumentFooterGenerator
    {
        void Generate(Section pdfSection, WriteDocumentParameters parameters, ITempFilesContainer container, Font font, Font boldFont);
    }
}
