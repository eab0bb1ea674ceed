/*
 * Holds a report's title, subtitle, footer text and ordered sections; the constructor creates the
 * section list empty, so it is never null, and AddSection appends to it.
 */
using System.Collections.Generic;

namespace ValleVex.Reporting {
    public class ReportDocument : IReportDocument {
        public ReportDocument() {
            Sections = new List<DocumentSection>();
        }

        public string Title { get; set; }
        public string Subtitle { get; set; }

        public string FooterText { get; set; }

        public IList<DocumentSection> Sections { get; }

        public void AddSection( DocumentSection section ) {
            Sections.Add( section );
        }
    }
}
