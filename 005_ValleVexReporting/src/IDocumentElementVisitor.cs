/*
 * Declares one Visit overload per document element type. A writer can walk the elements through
 * Accept and handle tables, sections, headings, text and the several image forms separately.
 */
namespace ValleVex.Reporting
{
    public interface IDocumentElementVisitor
    {
        void Visit(DocumentTable table);
        void Visit(DocumentBoxedTable boxedTable);
        void Visit(DocumentSection section);
        void Visit(DocumentHeading heading);
        void Visit(DocumentImage image);
        void Visit(DocumentText text);
        void Visit(DocumentBitmap documentBitmap);
        void Visit(DocumentPngImage documentPngImage);
        void Visit(DocumentImageTable documentImageTable);
        void Visit(DocumentImageStream documentImageStream);
    }
}
