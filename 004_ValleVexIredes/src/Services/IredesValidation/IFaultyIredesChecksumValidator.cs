    /*
     * Marker interface that ties this validator type to the general IREDES checksum validator
     * contract.
     */
    using ValleVex.Iredes.Services.ImportUtils;

    namespace ValleVex.Iredes.Services.IredesValidation
    {
        public interface IFaultyIredesChecksumValidator : IIredesChecksumValidator
        {
        }
    }
