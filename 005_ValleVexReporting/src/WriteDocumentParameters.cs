namespace ValleVex.Reporting
{
    public class WriteDocumentParameters
    {
        /// <summary>
        /// All properties start as null, and nothing here checks that they are set.
        /// </summary>
        public string Path { get; set; }
        public string CompanyName { get; set; }
        public string ApplicationName { get; set; }
        public IReportDocument ReportDocument { get; set; }
    }
}
