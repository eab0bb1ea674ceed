namespace ValleVex.Reporting
{
    public class DocumentTableColumn
    {
        public HorizontalAlignment HorizontalContentAlignment { get; set; }
        public HorizontalAlignment HorizontalHeaderAlignment { get; set; }
        /// <summary>
        /// Null leaves the width to the writer.
        /// </summary>
        public double? WidthInPercent { get; set; }
    }
}
