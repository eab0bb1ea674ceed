/*
 * Writes a report from one parameter object and returns success as a bool.
 */
namespace ValleVex.Reporting
{
    public interface IReportDocumentWriter
    {
        bool WriteDocument(WriteDocumentParameters parameters);
    }
}
