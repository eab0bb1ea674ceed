namespace ValleVex.Reporting
{
    /// <summary>
    /// A table drawn as one box under a shaded title row.
    /// </summary>
    public class DocumentBoxedTable : DocumentTable
    {
        public DocumentBoxedTable(ITableColorScheme colorScheme) : base(colorScheme)
        {
        }

        public int? BoxHeight { get; set; }

        public override void Accept(IDocumentElementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
