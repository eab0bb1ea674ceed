/*
 * Gives report classes one Word-building toolkit. Each member forwards to a single
 * WordDocumentGenerator owned by the report, so template creation, text insertion, tables,
 * properties, saving and closing all act through that generator in the order the derived report
 * calls them. Its own logic is small. It turns System.Drawing colors into Word color values, fixes
 * a few arguments such as the collapse flag and a boolean passed to ApplyTableStyle, and builds a
 * boxed table creator per call.
 */
using System.Drawing;

namespace ValleVex.Reporting.OfficeInterop
{
    using ValleVex.Reporting.WordTable;
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// Abstract, so a concrete report derives from it and calls these protected members;
    /// SetFooterLeftTextProperty is the only public member and can be called from outside.
    /// </summary>
    public abstract class ReportBase  
    {
        /// <summary>
        /// One generator per report instance; because every member forwards to it, calls made in
        /// sequence act on the same generator state.
        /// </summary>
        private readonly WordDocumentGenerator _documentGenerator;

        protected ReportBase()
        {
            // Created in the base constructor, so the generator exists before any derived
            // constructor body runs.
            _documentGenerator = new WordDocumentGenerator();
        }

        protected void SleepAndCloseWord()
        {
            _documentGenerator.SleepAndCloseWord();
        }

        protected void CloseWord()
        {
            _documentGenerator.CloseWord();
        }

        protected void CreateDocumentFromWordTemplate(string templateFileName)
        {
            _documentGenerator.CreateDocumentFromWordTemplate(templateFileName);
        }

        protected void UpdateFields()
        {
            _documentGenerator.UpdateFields();
        }

        /// <summary>
        /// Public, unlike the other forwarding members, so code holding a report can set this
        /// value.
        /// </summary>
        public void SetFooterLeftTextProperty(string value)
        {
            _documentGenerator.SetFooterLeftTextProperty(value);
        }

        protected void SetCustomProperty(string name, string value)
        {
            _documentGenerator.SetCustomProperty(name, value);
        }

        protected void SetBuiltInProperty(string name, string value)
        {
            _documentGenerator.SetBuiltInProperty(name, value);
        }
        /// <summary>
        /// Title and SelectionText are write-only here; values go straight to the generator.
        /// </summary>
        protected string Title
        {
            set
            {
                _documentGenerator.Title = value;
            }
        }

        protected string SelectionText
        {
            set
            {
                _documentGenerator.SelectionText = value;
            }
        }

        protected bool WordVisible
        {
            get
            {
                return _documentGenerator.WordVisible;
            }
            set
            {
                _documentGenerator.WordVisible = value;
            }
        }

        /// <summary>
        /// Exposes the generator's Word selection, so a derived report can use Word's Selection
        /// members directly alongside these helpers.
        /// </summary>
        protected Word.Selection Selection
        {
            get
            {
                return _documentGenerator.Selection;
            }
        }

        protected void InsertSoftLineBreak()
        {
            _documentGenerator.InsertSoftLineBreak();
        }

        protected void InsertLineBreak()
        {
            _documentGenerator.InsertLineBreak();
        }

        protected void InsertPageBreak()
        {
            _documentGenerator.InsertPageBreak();
        }

        protected void InsertSectionBreak()
        {
            _documentGenerator.InsertSectionBreak();
        }

        protected void InsertBookMarkText(string bookMark, string text)
        {
            _documentGenerator.InsertBookMarkText(bookMark, text);
        }

        protected void MoveSelectionToBeginningOfDocument()
        {
            _documentGenerator.MoveSelectionToBeginningOfDocument();
        }

        protected void MoveSelectionToEndOfDocument()
        {
            _documentGenerator.MoveSelectionToEndOfDocument();
        }

        protected void MoveSelectionRight()
        {
            _documentGenerator.MoveSelectionRight();
        }

        protected void MoveSelectionDown()
        {
            _documentGenerator.MoveSelectionDown();
        }

        protected void InsertText(string text, Word.Font font, bool collapse)
        {
            _documentGenerator.InsertText(text, font, collapse);
        }

        protected void InsertText(string text, bool collapse)
        {
            _documentGenerator.InsertText(text, collapse);
        }

        /// <summary>
        /// Passes collapse as true, so this overload behaves like InsertText(text, font, true).
        /// </summary>
        protected void InsertText(string text, Word.Font font)
        {
            _documentGenerator.InsertText(text, font, true);
        }

        protected void InsertTextLine(string text, Word.Font font)
        {
            _documentGenerator.InsertTextLine(text, font);
        }

        protected void InsertTab(double position)
        {
            _documentGenerator.InsertTab(position);
        }

        protected void ClearTabs()
        {
            _documentGenerator.ClearTabs();
        }

        protected void CollapseToEnd()
        {
            _documentGenerator.CollapseToEnd();
        }

        protected void CollapseLastParagraphToEnd()
        {
            _documentGenerator.CollapseLastParagraphToEnd();
        }

        protected Word.InlineShape InsertBitmap(Bitmap bitmap)
        {
            return _documentGenerator.InsertBitmap(bitmap);
        }

        protected void CreateTable(int columns)
        {
            _documentGenerator.CreateTable(columns);
        }

        protected Word.Table CreateTable(int[] rowHeights, int[] columnWidths)
        {
            return _documentGenerator.CreateTable(rowHeights, columnWidths);
        }

        protected Word.Table CreateTable(Word.Range range, int nrOfRows, int nrOfColumns)
        {
            return _documentGenerator.CreateTable(range, nrOfRows, nrOfColumns);
        }

        protected Word.Table CreateTable(int nrOfRows, int nrOfColumns)
        {
            return _documentGenerator.CreateTable(nrOfRows, nrOfColumns);
        }

        protected Word.Table ConvertSelectionToTable()
        {
            return _documentGenerator.ConvertSelectionToTable();
        }

        protected Word.Table ConvertSelectionToTable(float percentageWidth)
        {
            return _documentGenerator.ConvertSelectionToTable(percentageWidth);
        }

        protected void SaveAs(string fileName)
        {
            _documentGenerator.SaveAs(fileName); 
        }

        protected void MergeCellsRight(Word.Table table, int row, int column, int nrOfColumns)
        {
            _documentGenerator.MergeCellsRight(table, row, column, nrOfColumns);
        }

        protected void SelectCell(Word.Table table, int row, int column)
        {
            _documentGenerator.SelectCell(table, row, column); 
        }

        /// <summary>
        /// Both colors are converted with ToWdColor first, because the generator takes Word color
        /// values.
        /// </summary>
        protected Word.Table InsertBarTable(Color shadingColor, Color titleColor, string title)
        {
            return _documentGenerator.InsertBarTable(ToWdColor(shadingColor), ToWdColor(titleColor), title);
        }

        /// <summary>
        /// Builds a new BoxedTableCreator and BoxedTableStyle on every call, both sharing this
        /// report's generator; a null boxHeight is passed through unchanged.
        /// </summary>
        protected Word.Table InsertBoxTable(string title, string content, Color color, int? boxHeight = null)
        {
            var tableCreator = new BoxedTableCreator(
                _documentGenerator, new BoxedTableStyle(_documentGenerator, ToWdColor(color)));

            return tableCreator.AddBoxedTable(title, content, boxHeight);
        }

        protected void InsertSmallLineBreak()
        {
            _documentGenerator.InsertSmallLineBreak();
        }

        protected void AdjustTableToDefaultWidth(Word.Table table)
        {
            _documentGenerator.AdjustTableToDefaultWidth(table);
        }

        /// <summary>
        /// Passes true as the generator's fourth argument on every call; only the two colors vary.
        /// </summary>
        protected void ApplyTableStyle(Word.Table table, Color shadingColor, Color borderColor)
        {
            _documentGenerator.ApplyTableStyle(table, ToWdColor(shadingColor), ToWdColor(borderColor), true);
        }

        protected void SetAlignment(Word.WdParagraphAlignment alignment)
        {
            _documentGenerator.SetAlignment(alignment);
        }

        protected void SetFontBold()
        {
            _documentGenerator.SetFontBold();
        }

        protected void SetFontSuperscript()
        {
            _documentGenerator.SetFontSuperscript();
        }

        /// <summary>
        /// Sets the generator's Orientation property; nothing here reads it back.
        /// </summary>
        protected void SetSelectionOrientation(Word.WdOrientation orientation)
        {
            _documentGenerator.Orientation = orientation;
        }

        protected void InsertTextAfter(string text)
        {
            _documentGenerator.InsertTextAfter(text);
        }

        protected void InsertHorizontalLineStandard()
        {
            _documentGenerator.InsertHorizontalLineStandard();
        }

        /// <summary>
        /// These getters hand back the generator's Word objects, so a derived report can change
        /// them with Word interop directly.
        /// </summary>
        protected Word.Section GetLastSection()
        {
            return _documentGenerator.GetLastSection();
        }

        protected Word.Paragraph GetLastParagraph()
        {
            return _documentGenerator.GetLastParagraph();
        }

        protected void AddEmptyRow(Word.Table table)
        {
            _documentGenerator.AddEmptyRow(table);
        }

        protected Word.Table CreateTableFitToWindow(int rows, int columns)
        {
            return _documentGenerator.CreateTableFitToWindow(rows, columns);
        }

        protected Word.Paragraph CreateParagraph(object range)
        {
            return _documentGenerator.CreateParagraph(range);
        }

        protected Word.Table GetSecondTable()
        {
            return _documentGenerator.GetSecondTable();
        }

        /// <summary>
        /// ColorTranslator.ToOle packs red, green and blue into an integer with red in the lowest
        /// byte, which is the layout WdColor values use. Color.Red (255, 0, 0) gives 255, which is
        /// wdColorRed, and Color.Blue gives 16711680, which is wdColorBlue. Alpha is dropped.
        /// </summary>
        private static Word.WdColor ToWdColor(Color color)
        {
            return (Word.WdColor)ColorTranslator.ToOle(color);
        }
    }
}
