namespace ValleVex.Reporting
{
    public class DocumentHeading : IDocumentElement
    {
        public string Text { get; set; }

        public void Accept(IDocumentElementVisitor visitor)
        {
            // Double dispatch: this calls the visitor's overload for DocumentHeading.
            visitor.Visit(this);
        }
    }
}
