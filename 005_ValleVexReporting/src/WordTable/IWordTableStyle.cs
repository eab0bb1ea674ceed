/*
 * Styles a Word interop table using its DocumentTable description.
 */
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable
{
    public interface IWordTableStyle
    {
        void StyleTable(DocumentTable documentTable, Table wordTable);
    }
}
