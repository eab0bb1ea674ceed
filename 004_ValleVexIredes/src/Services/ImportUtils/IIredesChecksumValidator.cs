/*
 * Validates the checksum described by an IredesFileInfo and returns the result.
 */
using System.Security;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public interface IIredesChecksumValidator
    {
        IredesChecksumValidationResult Validate(IredesFileInfo iredesFileInfo);
    }
}
