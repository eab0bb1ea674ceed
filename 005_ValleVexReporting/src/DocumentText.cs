namespace ValleVex.Reporting
{
    public class DocumentText : IDocumentElement
    {
        public string Text { get; set; }

        public void Accept(IDocumentElementVisitor visitor)
        {
            // Double dispatch: this calls the visitor's overload for DocumentText.
            visitor.Visit(this);
        }
    }
}
