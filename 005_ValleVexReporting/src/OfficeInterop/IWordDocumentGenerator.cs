/*
 * Wraps Word interop for building a document: opening one from a template, inserting text, breaks,
 * images and tables, and applying fonts, colours and table styles. It also sets document
 * properties, saves the file and closes Word. The Selection is exposed directly next to members
 * that move and collapse it. The aliases below fix which Bitmap, Font and Range the signatures
 * mean, since both System.Drawing and Word interop are imported.
 */
using System.Drawing;
using Microsoft.Office.Interop.Word;
using Bitmap = System.Drawing.Bitmap;
using Font = Microsoft.Office.Interop.Word.Font;
using Range = Microsoft.Office.Interop.Word.Range;

namespace ValleVex.Reporting.OfficeInterop
{
    public interface IWordDocumentGenerator
    {
        void SleepAndCloseWord();
        void CloseWord();
        void CreateDocumentFromWordTemplate(string templateFileName);
        void BringToFront();
        void UpdateFields();
        void SetFooterLeftTextProperty(string value);
        void SetCustomProperty(string propName, string value);
        void SetBuiltInProperty(string propName, string value);
        string Title { set; }
        string SelectionText { set; }
        Selection Selection { get; }
        WdOrientation Orientation { get; set; }
        bool WordVisible { get; set; }

        void Generate();
        void InsertSoftLineBreak();
        void InsertLineBreak();
        void InsertLineBreak(float fontSize);
        /// <summary>
        /// The height is given in centimetres.
        /// </summary>
        void AddEmptySpace(double heightInCentimeter);
        void InsertPageBreak();
        void InsertSectionBreak();
        void InsertBookMarkText(string bookMark, string text);
        void MoveSelectionToBeginningOfDocument();
        void MoveSelectionToEndOfDocument();
        void MoveSelectionRight();
        void MoveSelectionDown();
        void InsertText(string text, Font font, bool collapse);
        void InsertText(string text, bool collapse);
        void InsertTextLine(string text, Font font);
        void InsertTextAfter(string text);
        void InsertTab(double position);
        void ClearTabs();
        void CollapseToEnd();
        void CollapseLastParagraphToEnd();
        InlineShape InsertBitmap(Bitmap bitmap);
        InlineShape InsertImage(string path);
        void CreateTable(int columns);
        /// <summary>
        /// Table here is Word interop's Table, not the tabular Table type. The overloads differ in
        /// whether they return it and in how size or placement is given.
        /// </summary>
        Table CreateTable(int[] rowHeights, int[] columnWidths);
        Table CreateTable(int nrOfRows, int nrOfColumns);
        Table CreateTable(Range range, int nrOfRows, int nrOfColumns);
        Table ConvertSelectionToTable();
        /// <summary>
        /// The width is given as a percentage.
        /// </summary>
        Table ConvertSelectionToTable(float percentageWidth);
        void SaveAs(string fileName);
        void MergeCellsRight(Table table, int row, int column, int nrOfColumns);
        void SelectCell(Table table, int row, int column);
        void InsertSmallLineBreak();
        void AdjustTableToDefaultWidth(Table table);
        /// <summary>
        /// Borders are shown unless showBorders is false.
        /// </summary>
        void ApplyTableStyle(Table table, WdColor shadingColor, WdColor borderColor, bool showBorders = true);
        void SetFont(Font font);
        void SetAlignment(WdParagraphAlignment alignment);
        void SetBackgroundColor(WdColor color);
        void SetForegroundColor(WdColor color);
        void SetFontBold();
        void SetFontSuperscript();
        void InsertHorizontalLineStandard();
        Section GetLastSection();
        Paragraph GetLastParagraph();
        void AddParagraph(object endDocRange);
        void AddEmptyRow(Table table);
        Table CreateTableFitToWindow(int rows, int columns);
        Paragraph CreateParagraph(object range);
        Table GetSecondTable();
        void SetTableBorderColor(Table table, WdColor color);
    }
}
