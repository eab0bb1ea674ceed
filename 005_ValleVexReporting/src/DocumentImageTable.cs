using System.Collections.Generic;
using System.IO;

namespace ValleVex.Reporting
{
    /// <summary>
    /// A grid of images, NumberOfColumns to a row and RowsPerPage rows to a page; each image is
    /// drawn by its callback at the size of its cell.
    /// </summary>
    public class DocumentImageTable : IDocumentElement
    {
        /// <summary>
        /// Width and height are in centimetres; the stream holds a PNG image.
        /// </summary>
        public delegate MemoryStream CreateImageCallback(double width, double height);

        public int NumberOfColumns { get; set; }
        public int RowsPerPage { get; set; }
        public double RowInterspaceInCm { get; set; }
        public IEnumerable<IList<CreateImageCallback>> ImageBuilders { get; set; } = new List<IList<CreateImageCallback>>();

        public void Accept(IDocumentElementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
