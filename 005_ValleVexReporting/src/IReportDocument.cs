/*
 * Report with a title, subtitle and footer text, and a mutable list of sections as its content.
 */
using System.Collections.Generic;

namespace ValleVex.Reporting
{
    public interface IReportDocument
    {
        string Title { get; set; }
        string Subtitle { get; set; }
        string FooterText { get; set; }
        IList<DocumentSection> Sections { get; }
    }
}
