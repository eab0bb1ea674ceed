/*
 * Wraps an EPPlus ExcelRange behind the IRange interface, so styling code can set fill, borders,
 * merging, column widths and alignment without touching EPPlus types. Each setter writes straight
 * through to the range's style. The two private Convert overloads map the reporting alignment
 * enums onto the EPPlus enums.
 */
namespace ValleVex.Reporting.DataStructures.Tabular
{
    using System;
    using System.Drawing;

    using OfficeOpenXml;

    /// <summary>
    /// Some utility methods for styling the EPPlus ExcelRange.
    /// Note: EPPlus use only correctly installed fonts, or it will generate an error - a corrupt Excel file will be created.
    /// If you get errors, try installing the fonts on the machine.
    /// </summary>
    public class ExcelXRangeAdapter : IRange
    {
        /// <summary>
        /// The wrapped range; every member reads or writes it, so a style applies to all the cells
        /// it covers.
        /// </summary>
        readonly ExcelRange _range;

        public ExcelXRangeAdapter(ExcelRange range)
        {
            _range = range;
        }

        public Color BackgroundColor
        {
            get
            {
                // EPPlus stores the colour as ARGB hex text, so '#' is prefixed for
                // ColorTranslator; an unset colour gives empty text, which is returned
                // as Color.Empty.
                var rgb = _range.Style.Fill.BackgroundColor.Rgb;
                if (string.IsNullOrEmpty(rgb))
                {
                    return Color.Empty;
                }
                return ColorTranslator.FromHtml("#" + rgb);
            }
            set
            {
                // The pattern type must be Solid before the colour is set, because EPPlus rejects
                // a fill colour while the pattern is None.
                _range.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                _range.Style.Fill.BackgroundColor.SetColor(value);
            }
        }

        /// <summary>
        /// Write-only: sets a thin border in the given colour on each of the four outer edges of
        /// the range.
        /// </summary>
        public Color BorderColor
        {
            set
            {
                _range.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                _range.Style.Border.Top.Color.SetColor(value);

                _range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                _range.Style.Border.Bottom.Color.SetColor(value);

                _range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                _range.Style.Border.Left.Color.SetColor(value);

                _range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                _range.Style.Border.Right.Color.SetColor(value);
            }
        }

        /// <summary>
        /// Delegates to EPPlus AutoFitColumns, which sizes each column covered by the range to fit
        /// its content.
        /// </summary>
        public void AutoSizeColumns()
        {
            _range.AutoFitColumns();
        }

        public bool Merge
        {
            get { return _range.Merge; }
            set { _range.Merge = value; }
        }

        public HorizontalAlignment? HorizontalAlignment
        {
            // A null alignment resets the range to EPPlus General alignment instead of leaving the
            // old setting in place.
            set { _range.Style.HorizontalAlignment = Convert(value); }
        }

        public VerticalAlignment VerticalAlignment
        {
            set { _range.Style.VerticalAlignment = Convert(value); }
        }

        static OfficeOpenXml.Style.ExcelHorizontalAlignment Convert(HorizontalAlignment? horizontalAlignment)
        {
            // No value maps to General, the EPPlus default, so callers can clear an alignment.
            if (!horizontalAlignment.HasValue)
            {
                return OfficeOpenXml.Style.ExcelHorizontalAlignment.General;
            }

            switch (horizontalAlignment.Value)
            {
                case Reporting.HorizontalAlignment.Left:
                    return OfficeOpenXml.Style.ExcelHorizontalAlignment.Left;
                case Reporting.HorizontalAlignment.Center:
                    return OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                case Reporting.HorizontalAlignment.Right:
                    return OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;
                default:
                    // Reached only for values outside the three defined members, such as an
                    // integer cast to the enum.
                    throw new ArgumentOutOfRangeException();
            }
        }

        static OfficeOpenXml.Style.ExcelVerticalAlignment Convert(VerticalAlignment verticalAlignment)
        {
            switch (verticalAlignment)
            {
                case Reporting.VerticalAlignment.Top:
                    return OfficeOpenXml.Style.ExcelVerticalAlignment.Top;
                case Reporting.VerticalAlignment.Bottom:
                    return OfficeOpenXml.Style.ExcelVerticalAlignment.Bottom;
                case Reporting.VerticalAlignment.Center:
                    return OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                default:
                    // Follows the same rule as the horizontal mapping: an undefined enum value
                    // throws instead of falling back to a default.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
