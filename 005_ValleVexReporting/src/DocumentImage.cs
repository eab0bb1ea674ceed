namespace ValleVex.Reporting
{
    public class DocumentImage : IDocumentElement
    {
        /// <summary>
        /// The path is stored as given; nothing here checks that it exists.
        /// </summary>
        public string Path { get; set; }

        public void Accept(IDocumentElementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
