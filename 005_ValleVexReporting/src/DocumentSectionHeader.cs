namespace ValleVex.Reporting
{
    /// <summary>
    /// The primary text is shown on the left of the section's header, the secondary on the right.
    /// </summary>
    public class DocumentSectionHeader
    {
        public string Primary { get; set; }
        public string Secondary { get; set; }
    }
}
