using System;
using System.IO;

namespace ValleVex.Reporting
{
    /// <summary>
    /// An image drawn only when the document is written.
    /// </summary>
    public class DocumentImageStream : IDocumentElement
    {
        private readonly Func<MemoryStream> _createImage;

        public DocumentImageStream(Func<MemoryStream> createImage)
        {
            _createImage = createImage;
        }

        public MemoryStream CreateImage()
        {
            return _createImage();
        }

        public void Accept(IDocumentElementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
