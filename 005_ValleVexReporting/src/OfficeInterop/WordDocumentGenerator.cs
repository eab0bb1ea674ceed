namespace ValleVex.Reporting.OfficeInterop
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Reflection;

    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    ///     Reporting tool that uses the Word applications.
    ///     Make sure that the Word Primary Interop assemblies are correctly installed in
    ///     the global assembly cache (GAC). If possible install them locally or as part of the application.
    ///     The reporting tool needs the following Microsoft assemblies to work properly, and they
    ///     need to be installed in the GAC:
    ///     Microsoft.Office.Interop.Word
    /// </summary>
    public class WordDocumentGenerator : IWordDocumentGenerator
    {
        /// <summary>
        /// Every public member uses the Word application and document fields, so
        /// CreateDocumentFromWordTemplate must run first; before that they are null and calls
        /// throw.
        /// </summary>
        private readonly PointUnitConverter _pointUnitConverter;
        private Word._Application _wordApplication;
        private Word.Document _wordDocument;
        /// <summary>
        /// Missing.Value passed by ref tells COM to use Word's default for an optional argument.
        /// </summary>
        private object _missing = Missing.Value;

        /// <summary>
        ///     Constructor
        /// </summary>
        public WordDocumentGenerator()
        {
            _pointUnitConverter = new PointUnitConverter();
        }

        /// <summary>
        ///     If for some reason the Word connection shall be stopped before the document intentionally,
        /// call this, to prevent that the document is closed before the user has time to do anything.
        /// </summary>
        public void SleepAndCloseWord()
        {
            // Sleep so that the user can manually view the document a couple of seconds...
            System.Threading.Thread.Sleep(2000);
            // False makes Quit discard unsaved changes instead of prompting.
            object saveChanges = false;
            _wordApplication.Quit(ref saveChanges, ref _missing, ref _missing);
        }

        /// <summary>
        ///     Close the word sheet.
        /// </summary>
        public void CloseWord()
        {
            // Passing Missing for saveChanges leaves the save behaviour to Word's default, which
            // may prompt the user.
            _wordApplication.Quit(ref _missing, ref _missing, ref _missing);
        }

        /// <summary>
        ///     Requests a word document generated based on a template.<br />
        ///     This creates a Word connection.
        /// </summary>
        /// <param name="templateFileName"></param>
        public void CreateDocumentFromWordTemplate(string templateFileName)
        {
            object template = templateFileName;
            // Each call starts a new Word process and overwrites the previous references without
            // quitting the old instance.
            _wordApplication = new Word.Application();
            _wordDocument = _wordApplication.Documents.Add(ref template, ref _missing, ref _missing, ref _missing);

            _wordDocument.Activate();
            // Insertion methods work at the selection, so it starts collapsed at the top of the
            // new document.
            MoveSelectionToBeginningOfDocument();
        }

        /// <summary>
        ///     Move Word to the top
        /// </summary>
        public void BringToFront()
        {
            _wordDocument.Application.Activate();
        }

        /// <summary>
        ///     Update all the fields. Might be a good idea to run this before saving...
        /// </summary>
        public void UpdateFields()
        {
            // Fields live in separate stories (main text, headers, footers), so each story is
            // selected and updated in turn.
            foreach (Word.Range headerRange in _wordDocument.StoryRanges)
            {
                headerRange.Select();
                _wordDocument.Application.Selection.Fields.Update();
            }
            // Selecting header stories can switch the window view, so print view is restored
            // afterwards.
            _wordDocument.Application.ActiveWindow.View.Type = Word.WdViewType.wdPrintView;
        }

        /// <summary>
        ///     Set the text in the footer
        /// </summary>
        /// <param name="value"></param>
        public void SetFooterLeftTextProperty(string value)
        {
            SetCustomProperty("FooterTextLeft", value);
        }

        /// <summary>
        ///     Set a named property that must have been defined in the Word template
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="value"></param>
        public void SetCustomProperty(string propName, string value)
        {
            SetProperty(propName, value, _wordDocument.CustomDocumentProperties);
        }

        /// <summary>
        ///     Set a built in property of the Word document.
        /// </summary>
        /// <param name="propName">The name of the property</param>
        /// <param name="value">The value to assign to the property</param>
        public void SetBuiltInProperty(string propName, string value)
        {
            SetProperty(propName, value, _wordDocument.BuiltInDocumentProperties);
        }

        /// <summary>
        ///     Set a named property
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="value"></param>
        /// <param name="obj"></param>
        private void SetProperty(string propName, string value, object obj)
        {
            // The property collections are late-bound COM objects, so the Item setter is called
            // through reflection; an unknown name makes the call throw.
            obj.GetType().InvokeMember("Item", BindingFlags.SetProperty, null, obj, new object[] { propName, value });
        }

        /// <summary>
        ///     Set the title in the current Word document.
        /// </summary>
        public string Title
        {
            set => SetBuiltInProperty("Title", value);
        }

        /// <summary>
        ///     Set the selected text in the current Word document.
        /// </summary>
        public string SelectionText
        {
            set => _wordApplication.Selection.Text = value;
        }

        public Word.Selection Selection => _wordApplication.Selection;

        /// <summary>
        ///     Get or set the page orientation of Word.
        /// </summary>
        public Word.WdOrientation Orientation
        {
            get => _wordApplication.Selection.PageSetup.Orientation;
            set => _wordApplication.Selection.PageSetup.Orientation = value;
        }

        /// <summary>
        ///     Generate the report.
        /// </summary>
        public virtual void Generate()
        {
            UpdateFields();
            _wordDocument.Application.Visible = true;
        }

        /// <summary>
        ///     Set if the word is visible or not
        /// </summary>
        public bool WordVisible
        {
            get => _wordDocument.Application.Visible;
            set
            {
                _wordDocument.Application.Visible = value;
                if (value)
                {
                    _wordDocument.Application.Activate();
                }
            }
        }

        /// <summary>
        ///     Line feed in Word
        /// </summary>
        public void InsertSoftLineBreak()
        {
            object wrapBreak = Word.WdBreakType.wdLineBreak;
            _wordApplication.Selection.InsertBreak(ref wrapBreak);
        }

        /// <summary>
        ///     Adds a line wrap, but uses the plain text wrap : "\r\n".
        /// </summary>
        public void InsertLineBreak()
        {
            InsertText("\r\n", true);
        }

        /// <summary>
        ///     Adds a line wrap, with the specified font size.
        /// </summary>
        /// <param name="fontSize"></param>
        public void InsertLineBreak(float fontSize)
        {
            // Word.Font is a COM interface; creating it with new relies on the interop CoClass
            // mapping to make a font object.
            Word.Font font = new Word.Font
            {
                Size = fontSize
            };

            InsertText("\r\n", font);
        }

        /// <summary>
        ///     Adds an empty space that is a specified number of centimeters long.
        /// </summary>
        /// <param name="heightInCentimeter"></param>
        public void AddEmptySpace(double heightInCentimeter)
        {
            // The size is given in centimetres and converted through millimetres to points, for
            // example 1 cm becomes 10 mm, about 28.35 pt.
            float height = (float)_pointUnitConverter.FromMillimeter(heightInCentimeter * 10);
            // The gap is a line break whose font size equals that height, so the line's height
            // sets the spacing.
            InsertLineBreak(height);
        }

        /// <summary>
        ///     Insert a standard Word page break
        /// </summary>
        public void InsertPageBreak()
        {
            object wrapBreak = Word.WdBreakType.wdPageBreak;
            _wordApplication.Selection.InsertBreak(ref wrapBreak);
        }

        /// <summary>
        ///     Insert a standard Word section break.
        /// </summary>
        public void InsertSectionBreak()
        {
            object wrapBreak = Word.WdBreakType.wdSectionBreakNextPage;
            _wordApplication.Selection.InsertBreak(ref wrapBreak);
        }

        /// <summary>
        ///     Set the text of a bookmark that must have been defined in the Word template
        /// </summary>
        public void InsertBookMarkText(string bookMark, string text)
        {
            object name = bookMark;
            _wordDocument.Bookmarks.get_Item(ref name).Range.Text = text;
        }

        /// <summary>
        ///     Move the selection cursor to the beginning of the document
        /// </summary>
        public void MoveSelectionToBeginningOfDocument()
        {
            _wordDocument.Select();
            CollapseToStart();
        }

        /// <summary>
        ///     Move the selection cursor to the end of the document.
        /// </summary>
        public void MoveSelectionToEndOfDocument()
        {
            _wordDocument.Select();
            CollapseToEnd();
        }

        /// <summary>
        ///     Move the selection cursor to the right
        /// </summary>
        public void MoveSelectionRight()
        {
            _wordApplication.Selection.MoveRight(ref _missing, ref _missing, ref _missing);
        }

        /// <summary>
        ///     Move the selection cursor down
        /// </summary>
        public void MoveSelectionDown()
        {
            _wordApplication.Selection.MoveDown(ref _missing, ref _missing, ref _missing);
        }

        /// <summary>
        ///     Add a piece of text with a specified font. By default collapse will be called.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="collapse">Default true</param>
        public void InsertText(string text, Word.Font font, bool collapse = true)
        {
            // A new paragraph is started before the text, so each insert begins on its own
            // paragraph.
            _wordApplication.Selection.InsertParagraph();
            SetFont(font);
            // Setting Text replaces the selection and leaves the new text selected; collapsing
            // moves the cursor past it.
            _wordApplication.Selection.Text = text;

            if (collapse)
            {
                CollapseToEnd();
            }
        }

        /// <summary>
        ///     Add a piece of text with a specified font.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="collapse">If collapsed the cursor will be inserted after the text</param>
        public void InsertText(string text, bool collapse)
        {
            // Reuses the selection's current font, so the text keeps the formatting already in
            // place.
            InsertText(text, _wordApplication.Selection.Font, collapse);
        }

        /// <summary>
        ///     Add a line of text with a specific font
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font">The font</param>
        public void InsertTextLine(string text, Word.Font font)
        {
            // The extra line end leaves an empty paragraph after the text.
            InsertText(text + "\r\n", font);
        }

        /// <summary>
        ///     Add text after cursor
        /// </summary>
        /// <param name="text"></param>
        public void InsertTextAfter(string text)
        {
            _wordApplication.Selection.InsertAfter(text);
        }

        /// <summary>
        ///     Insert a tab
        /// </summary>
        /// <param name="position">The position in points</param>
        public void InsertTab(double position)
        {
            object tabAlignType = Word.WdTabAlignment.wdAlignTabLeft;
            object tabLeaderType = Word.WdTabLeader.wdTabLeaderSpaces;
            _wordApplication.Selection.ParagraphFormat.TabStops.Add((float)position, ref tabAlignType,
                ref tabLeaderType);
        }

        /// <summary>
        ///     Clear added tabs
        /// </summary>
        public void ClearTabs()
        {
            _wordApplication.Selection.ParagraphFormat.TabStops.ClearAll();
        }

        /// <summary>
        ///     Collapse the selection to its end
        /// </summary>
        public void CollapseToEnd()
        {
            object collapseDirection = Word.WdCollapseDirection.wdCollapseEnd;
            _wordApplication.Selection.Collapse(ref collapseDirection);
        }

        /// <summary>
        ///     Collapse the selection to its start
        /// </summary>
        void CollapseToStart()
        {
            object collapseDirection = Word.WdCollapseDirection.wdCollapseStart;
            _wordApplication.Selection.Collapse(ref collapseDirection);
        }

        /// <summary>
        ///     Collapse the cursor in the last paragraph
        /// </summary>
        public void CollapseLastParagraphToEnd()
        {
            // Paragraphs is 1-based, so Count addresses the last paragraph.
            _wordDocument.Paragraphs[_wordDocument.Paragraphs.Count].Range.Select();
            CollapseToEnd();
        }

        /// <summary>
        ///     Insert a picture from a bitmap
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public Word.InlineShape InsertBitmap(Bitmap bitmap)
        {
            // The bitmap is written to a temp file because AddPicture only accepts a file path.
            string tempPath = Path.GetTempFileName();
            FileStream file = new FileStream(tempPath, FileMode.Create, FileAccess.Write);
            bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
            file.Close();

            Word.InlineShape shape = InsertImage(tempPath);

            // Word embeds the picture when saveLinkToImage is false, so the temp file can be
            // deleted right after insertion.
            File.Delete(tempPath);

            return shape;
        }

        /// <summary>
        ///     Insert an image from a file
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Word.InlineShape InsertImage(string path)
        {
            object saveLinkToImage = false;
            object floatOverText = true;

            return _wordApplication.Selection.InlineShapes.AddPicture(path, ref saveLinkToImage, ref floatOverText,
                ref _missing);
        }

        /// <summary>
        ///     Convert selection to a table
        /// </summary>
        /// <param name="columns"></param>
        public void CreateTable(int columns)
        {
            // Runs a macro with this name, which has to exist in the template or the call fails;
            // the column count is its only argument.
            object startPar = columns;

            _wordApplication.Run("ConvToTableParam", ref startPar, ref _missing, ref _missing, ref _missing,
                   ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing,
                   ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing,
                   ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing,
                   ref _missing, ref _missing, ref _missing, ref _missing, ref _missing);
        }

        /// <summary>
        ///     Creates a table with a number of rows and columns
        /// </summary>
        /// <param name="rowHeights">Row heights. An array defining the row heights in points.</param>
        /// <param name="columnWidths">Column widths. An array defining the column widths in points.</param>
        public Word.Table CreateTable(int[] rowHeights, int[] columnWidths)
        {
            Word.Table table = _wordDocument.Tables.Add(_wordApplication.Selection.Range,
                rowHeights.Length, columnWidths.Length, ref _missing, ref _missing);

            table.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleNone;
            // Widths are taken as points because of this preferred width type.
            table.Columns.PreferredWidthType = Word.WdPreferredWidthType.wdPreferredWidthPoints;

            for (int i = 0; i < rowHeights.Length; i++)
            {
                // Word rows and columns are 1-based while the arrays are 0-based, hence the offset
                // by one.
                table.Rows[i + 1].Height = rowHeights[i];
            }

            for (int i = 0; i < columnWidths.Length; i++)
            {
                table.Columns[i + 1].Width = columnWidths[i];
            }

            return table;
        }

        /// <summary>
        ///     Creates a table with a number of rows and columns starting at the current selection range.
        /// </summary>
        /// <param name="nrOfRows"></param>
        /// <param name="nrOfColumns"></param>
        public Word.Table CreateTable(int nrOfRows, int nrOfColumns)
        {
            return CreateTable(_wordApplication.Selection.Range, nrOfRows, nrOfColumns);
        }

        /// <summary>
        ///     Creates a table with a number of rows and columns using a given range.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="nrOfRows"></param>
        /// <param name="nrOfColumns"></param>
        public Word.Table CreateTable(Word.Range range, int nrOfRows, int nrOfColumns)
        {
            return _wordDocument.Tables.Add(range, nrOfRows, nrOfColumns, Missing.Value, Missing.Value);
        }

        /// <summary>
        ///     Convert the selected plain text to a table.
        /// </summary>
        /// <returns></returns>
        public Word.Table ConvertSelectionToTable()
        {
            // float.MinValue falls outside the 0 to 100 range checked below, so the table keeps
            // its auto-fit width.
            return ConvertSelectionToTable(float.MinValue);
        }

        /// <summary>
        ///     Convert the selected plain text to a table using specific width.
        /// </summary>
        /// <param name="percentageWidth">The width in percentage</param>
        /// <returns></returns>
        public Word.Table ConvertSelectionToTable(float percentageWidth)
        {
            object tableSeparator = Word.WdTableFieldSeparator.wdSeparateByTabs;
            object tableFormat = Word.WdTableFormat.wdTableFormatProfessional;
            object applyFormat = true;
            object skipFormat = false;
            object autoFitBehavior = Word.WdAutoFitBehavior.wdAutoFitContent;

            Word.Table table = _wordApplication.Selection.ConvertToTable(ref tableSeparator, ref _missing, ref _missing,
                ref _missing, ref tableFormat, ref applyFormat, ref applyFormat, ref applyFormat, ref applyFormat,
                ref applyFormat, ref skipFormat, ref skipFormat, ref skipFormat, ref applyFormat, ref autoFitBehavior, ref _missing);

            // Only a width above 0 and up to 100 percent is applied; anything else keeps the
            // content-fitted width.
            if (percentageWidth > 0 && percentageWidth <= 100)
            {
                table.PreferredWidthType = Word.WdPreferredWidthType.wdPreferredWidthPercent;
                table.PreferredWidth = percentageWidth;
            }

            // Moves the cursor out of the new table so later inserts land below it.
            _wordApplication.Selection.MoveDown(ref _missing, ref _missing, ref _missing);
            return table;
        }

        /// <summary>
        ///     Save the current Word document as
        /// </summary>
        /// <param name="fileName"></param>
        public void SaveAs(string fileName)
        {
            object fileFormat = Word.WdSaveFormat.wdFormatDocument;
            object wordFileName = fileName;
            // wdFormatDocument saves in the Word document format whatever extension the file name
            // has.
            _wordDocument.SaveAs(ref wordFileName, ref fileFormat, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing);
        }

        /// <summary>
        ///     Merge cells to the right.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="nrOfColumns"></param>
        public void MergeCellsRight(Word.Table table, int row, int column, int nrOfColumns)
        {
            // The selection starts inside the cell, and extending it nrOfColumns characters to the
            // right stretches it over the following cells.
            table.Cell(row, column).Range.Select();
            object theUnit = Word.WdUnits.wdCharacter;
            object theNumber = nrOfColumns;
            object moveType = Word.WdMovementType.wdExtend;
            // Row and column are 1-based Word indices.
            _wordApplication.Selection.MoveRight(ref theUnit, ref theNumber, ref moveType);
            _wordApplication.Selection.Cells.Merge();
        }

        /// <summary>
        ///     Select a cell in a word table.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public void SelectCell(Word.Table table, int row, int column)
        {
            table.Cell(row, column).Range.Select();
        }

        /// <summary>
        ///     Insert a table as a bar with a shading color.
        /// </summary>
        /// <param name="shadingColor">The shading color for the bar.</param>
        /// <param name="titleColor">The color of the title.</param>
        /// <param name="title">The title of the bar.</param>
        public Word.Table InsertBarTable(Word.WdColor shadingColor, Word.WdColor titleColor, string title)
        {
            Word.Table table = _wordDocument.Tables.Add(_wordApplication.Selection.Range, 1, 1, ref _missing, ref _missing);
            // The border colour matches the shading so the one-cell table looks like a solid bar.
            AdjustTableToDefaultWidth(table);
            table.Cell(1, 1).Shading.BackgroundPatternColor = shadingColor;
            SetTableBorderColor(table, shadingColor);

            table.Borders.Shadow = false;
            table.Cell(1, 1).Select();
            _wordApplication.Selection.Font.Color = titleColor;
            _wordApplication.Selection.ParagraphFormat.SpaceBefore = 6;
            _wordApplication.Selection.ParagraphFormat.SpaceAfter = 6;

            Word.Font font = new Word.Font
            {
                Size = 12, Name = "Arial", Bold = 1
            };
            
            // InsertText adds a paragraph inside the cell before the title, so the cell ends up
            // holding two paragraphs.
            InsertText(title, font);
            // Moving down leaves the table so the small break below falls after the bar.
            MoveSelectionDown();
            
            InsertSmallLineBreak();

            return table;
        }

        /// <summary>
        ///     Insert a small line break corresponding to 6 points
        /// </summary>
        public void InsertSmallLineBreak()
        {
            InsertLineBreak(6);
        }

        /// <summary>
        ///     Set a default table width
        /// </summary>
        public void AdjustTableToDefaultWidth(Word.Table table)
        {
            table.PreferredWidthType = Word.WdPreferredWidthType.wdPreferredWidthPoints;
            // Fixed width of 479 points, roughly 16.9 cm.
            table.PreferredWidth = 479f;
        }

        /// <summary>
        ///     Apply some table style
        /// </summary>
        /// <param name="table"></param>
        /// <param name="shadingColor"></param>
        /// <param name="borderColor"></param>
        /// <param name="showBorders">If false no borders will be shown, default</param>
        public void ApplyTableStyle(Word.Table table, Word.WdColor shadingColor, Word.WdColor borderColor, bool showBorders = true)
        {
            // Only the first row gets shading and padding, treating it as a header; a table with
            // no rows throws here.
            table.Rows[1].Shading.BackgroundPatternColor = shadingColor;
            table.Rows[1].Shading.ForegroundPatternColor = shadingColor;
            table.Rows[1].Cells[1].TopPadding = 3;
            table.Rows[1].Cells[1].BottomPadding = 3;

            if (showBorders)
            {
                SetTableBorderColor(table, borderColor);
            }
        }

        /// <summary>
        ///     Set the color of the table borders
        /// </summary>
        /// <param name="table"></param>
        /// <param name="color"></param>
        public void SetTableBorderColor(Word.Table table, Word.WdColor color)
        {
            SetBorderStyle(table.Borders[Word.WdBorderType.wdBorderLeft], color, true);
            SetBorderStyle(table.Borders[Word.WdBorderType.wdBorderRight], color, true);
            SetBorderStyle(table.Borders[Word.WdBorderType.wdBorderTop], color, true);
            SetBorderStyle(table.Borders[Word.WdBorderType.wdBorderBottom], color, true);
            // Inner borders keep Word's current width; only the outer edges are set to half a
            // point.
            SetBorderStyle(table.Borders[Word.WdBorderType.wdBorderVertical], color, false);
            SetBorderStyle(table.Borders[Word.WdBorderType.wdBorderHorizontal], color, false);
        }

        /// <summary>
        ///     Set border style
        /// </summary>
        /// <param name="border"></param>
        /// <param name="color"></param>
        /// <param name="setWidth"></param>
        void SetBorderStyle(Word.Border border, Word.WdColor color, bool setWidth)
        {
            border.LineStyle = Word.WdLineStyle.wdLineStyleSingle;
            border.Color = color;
            if (setWidth)
            {
                border.LineWidth = Word.WdLineWidth.wdLineWidth050pt;
            }
        }

        /// <summary>
        ///     Sets Selection Font properties for current executing application instance
        /// </summary>
        /// <param name="font"></param>
        public void SetFont(Word.Font font)
        {
            _wordApplication.Selection.Font.Bold = font.Bold;
            _wordApplication.Selection.Font.Italic = font.Italic;
            _wordApplication.Selection.Font.Name = font.Name;
            _wordApplication.Selection.Font.Size = font.Size;
            _wordApplication.Selection.Font.Color = font.Color;
        }

        /// <summary>
        ///     Sets Selection paragraph alignment
        /// </summary>
        public void SetAlignment(Word.WdParagraphAlignment alignment)
        {
            _wordApplication.Selection.ParagraphFormat.Alignment = alignment;
        }

        /// <summary>
        ///     Set background color
        /// </summary>
        /// <param name="color"></param>
        public void SetBackgroundColor(Word.WdColor color)
        {
            _wordApplication.Selection.Shading.BackgroundPatternColor = color;
        }

        /// <summary>
        ///     Set the foreground color
        /// </summary>
        /// <param name="color"></param>
        public void SetForegroundColor(Word.WdColor color)
        {
            _wordApplication.Selection.Shading.ForegroundPatternColor = color;
        }

        /// <summary>
        ///     Set the font in bold
        /// </summary>
        public void SetFontBold()
        {
            _wordApplication.Selection.Font.Bold = 1;
        }

        /// <summary>
        ///     Set the font to be shown as superscripted
        /// </summary>
        public void SetFontSuperscript()
        {
            _wordApplication.Selection.Font.Superscript = 1;
        }
        /// <summary>
        ///     Insert a horizontal line
        /// </summary>
        public void InsertHorizontalLineStandard()
        {
            _wordApplication.Selection.Range.InlineShapes.AddHorizontalLineStandard(Missing.Value);
        }

        /// <summary>
        ///     Return the last section from the Word document
        /// </summary>
        /// <returns>The last available section</returns>
        public Word.Section GetLastSection()
        {
            return _wordDocument.Sections.Last;
        }

        /// <summary>
        ///     Returns the last paragraph inserted in the Word document.
        /// </summary>
        /// <returns>A Paragraph object if found, otherwise null</returns>
        public Word.Paragraph GetLastParagraph()
        {
            return _wordDocument.Paragraphs.Last;
        }

        /// <summary>
        ///     Add a new paragraph
        /// </summary>
        /// <param name="endDocRange">Paragraph as after the range</param>
        public void AddParagraph(object endDocRange)
        {
            _wordDocument.Paragraphs.Add(endDocRange);
        }

        /// <summary>
        ///     Append an empty row in the given table
        /// </summary>
        /// <param name="table"></param>
        public void AddEmptyRow(Word.Table table)
        {
            table.Rows.Add(ref _missing);
        }

        /// <summary>
        ///     Create an empty table that should fit to the window
        /// </summary>
        /// <param name="rows">Number of rows</param>
        /// <param name="columns">Number of columns</param>
        /// <returns>A Word table object</returns>
        public Word.Table CreateTableFitToWindow(int rows, int columns)
        {
            object autoFit = Word.WdAutoFitBehavior.wdAutoFitWindow;
            return _wordDocument.Tables.Add(_wordApplication.Selection.Range, rows, columns, ref _missing, ref autoFit);
        }

        /// <summary>
        ///     Create a new Paragraph
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public Word.Paragraph CreateParagraph(object range)
        {
            return _wordDocument.Paragraphs.Add(ref range);
        }

        /// <summary>
        ///     Return the second table
        /// </summary>
        /// <returns></returns>
        public Word.Table GetSecondTable()
        {
            // Tables is 1-based in Word, so index 2 is the second table in the document.
            return _wordDocument.Tables[2];
        }
    }
}
