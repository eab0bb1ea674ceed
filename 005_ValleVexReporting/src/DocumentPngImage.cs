using System.IO;

namespace ValleVex.Reporting
{
    public class DocumentPngImage : IDocumentElement
    {
        public enum PngSize
        {
            Full,
            Half
        }

        /// <summary>
        /// The stream is held by reference, not copied, so disposing it elsewhere affects this
        /// element.
        /// </summary>
        public MemoryStream PngMemoryStream { get; set; }
        public bool AddNewLineBefore { get; set; }
        public PngSize ImageSize { get; set; }

        public void Accept(IDocumentElementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
