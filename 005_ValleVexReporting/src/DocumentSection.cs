using System.Collections.Generic;

namespace ValleVex.Reporting
{
    /// <summary>
    /// A run of elements on pages of one orientation; each section after the first starts on a new
    /// page.
    /// </summary>
    public class DocumentSection : IDocumentElement
    {
        public DocumentPageOrientation Orientation { get; set; }
        public DocumentSectionHeader Header { get; set; } = new DocumentSectionHeader();
        public IList<IDocumentElement> Elements { get; } = new List<IDocumentElement>();

        public void Accept(IDocumentElementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
