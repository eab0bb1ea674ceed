/*
 * Builds an Open XML workbook in a MemoryStream from a sequence of sheets and returns the stream
 * rewound to its start. Each sheet becomes one worksheet, each source row one row, and each value
 * one cell. CreateCell picks each cell's type and style from the value's runtime type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Garvobex.Um.Server.Analysis
{
    public class SpreadSheetDocumentBuilder : IReportBuilder
    {
        public Stream Create(IEnumerable<Sheet> sheets)
        {
            var stream = new MemoryStream();
            using (var document = SpreadsheetDocument.Create(stream, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();

                // The stylesheet has to exist for DateTime cells, because their StyleIndex 1
                // points at its second cell format.
                var stylesPart = document.WorkbookPart.AddNewPart<WorkbookStylesPart>();
                stylesPart.Stylesheet = CreateDateTimeStyleSheet();

                var sheetsPart = document.WorkbookPart.Workbook.AppendChild(new Sheets());
                // Select is deferred, so the worksheet parts are added only when sheetsPart.Append
                // enumerates this sequence; that Append call is what creates them.
                var createdSheets = sheets.Select((sheet, sheetId) =>
                {
                    var sheetData = new SheetData();

                    var part = workbookPart.AddNewPart<WorksheetPart>();
                    part.Worksheet = new Worksheet(sheetData);
                    // Id is the relationship id that ties this sheet entry to its worksheet part,
                    // and SheetId is the position plus one, so the third sheet gets 3.
                    var createdSheet = new DocumentFormat.OpenXml.Spreadsheet.Sheet()
                    {
                        Id = document.WorkbookPart.GetIdOfPart(part),
                        SheetId = ToSpreadSheetIndex(sheetId),
                        Name = sheet.Title
                    };

                    var rows = sheet.Rows.Select((row, index) =>
                    {
                        var createdRow = new DocumentFormat.OpenXml.Spreadsheet.Row();
                        createdRow.RowIndex = ToSpreadSheetIndex(index);
                        createdRow.Append(row.Cells.Select(CreateCell));
                        return createdRow;
                    });
                    sheetData.Append(rows);

                    return createdSheet;
                });

                sheetsPart.Append(createdSheets);

                workbookPart.Workbook.Save();
                // Disposing the document writes the package into the MemoryStream, and this has to
                // happen before rewinding so that the caller reads a complete file from position
                // 0.
                document.Dispose();

                stream.Seek(0, SeekOrigin.Begin);
                return stream;
            }
        }

        /// <summary>
        /// Cell format 0 is the plain default and cell format 1 applies built-in number format 14;
        /// each of the other collections holds a single empty default entry.
        /// </summary>
        private static Stylesheet CreateDateTimeStyleSheet()
        {
            var sheet = new Stylesheet();

            // Default font
            sheet.Fonts = new Fonts(new Font());

            // No fill style
            sheet.Fills = new Fills(new Fill());

            // No border style
            sheet.Borders = new Borders(new Border());

            // No cell format
            sheet.CellStyleFormats = new CellStyleFormats(new CellFormat());

            sheet.CellFormats = new CellFormats(new CellFormat(),
                new CellFormat
                {
                    NumberFormatId = 14, // Defines mm-dd-yy
                    ApplyNumberFormat = true
                });

            return sheet;
        }

        /// <summary>
        /// Turns a zero-based position into the one-based numbering that sheets and rows use, e.g.
        /// 0 gives 1 and 4 gives 5.
        /// </summary>
        private static UInt32Value ToSpreadSheetIndex(int zeroBasedIndex)
        {
            return (uint)zeroBasedIndex + 1;
        }

        private static Cell CreateCell(object value)
        {
            Cell CreateCell(string stringValue, CellValues dataType, UInt32Value styleIndex)
            {
                return new Cell
                {
                    CellValue = new CellValue(stringValue),
                    DataType = dataType,
                    StyleIndex = styleIndex
                };
            }

            // Doubles use the invariant culture, so 1.5 is written as 1.5 and not 1,5. A DateTime
            // becomes its OLE Automation day number (noon adds .5) and gets style 1 so it shows as
            // a date. Anything else is stored as its ToString text, so a null value throws here.
            return value switch
            {
                double doubleValue =>
                CreateCell(doubleValue.ToString(System.Globalization.CultureInfo.InvariantCulture), CellValues.Number, null),

                int intValue =>
                CreateCell(intValue.ToString(), CellValues.Number, null),

                DateTime dateTime =>
                CreateCell(dateTime.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture), CellValues.Number, 1),

                _ => CreateCell(value.ToString(), CellValues.String, null),
            };
        }
    }
}
