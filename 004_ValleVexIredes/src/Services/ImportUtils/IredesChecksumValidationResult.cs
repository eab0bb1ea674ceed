/*
 * The outcome of one checksum check; IsValid stays false until it is set.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    public class IredesChecksumValidationResult
    {
        public bool IsValid;
        public string ErrorMessage { get; set; }
    }
}
