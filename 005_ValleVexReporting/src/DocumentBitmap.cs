using System.Drawing;

namespace ValleVex.Reporting
{
    public class DocumentBitmap : IDocumentElement
    {
        public Bitmap Bitmap { get; set; }

        public void Accept(IDocumentElementVisitor visitor)
        {
            // Double dispatch: this calls the visitor's overload for DocumentBitmap.
            visitor.Visit(this);
        }
    }
}
