    /*
     * Contract for parsers that produce an IredesMwdLog through the shared parser interface.
     */
    using ValleVex.Iredes.Entities.Iredes;
    using ValleVex.Iredes.Services.ImportUtils;

    namespace ValleVex.Iredes.Services.MwdLogImport
    {
        public interface IMwdLogParser : IParser<IredesMwdLog>
        {
        }
    }
