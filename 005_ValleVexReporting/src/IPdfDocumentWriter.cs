namespace ValleVex.Reporting
{
    public interface IPdfDocumentWriter
    {
        /// <summary>
        /// Everything the writer needs comes in through the single parameter object.
        /// </summary>
        bool WriteDocument(WriteDocumentParameters parameters);
    }
}
