/*
 * Checks that the checksum stored in an IREDES file equals the checksum recalculated from its
 * text. Validate wraps the comparison so that any exception, from reading the file to parsing the
 * stored value, becomes an invalid result with a message instead of propagating.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    using ValleVex.Iredes.Properties;
    using ValleVex.Io;
    using System;
    using System.Globalization;

    public class IredesChecksumValidator : IIredesChecksumValidator
    {
        private readonly IFileGateway _fileGateway;

        public IredesChecksumValidator(IFileGateway fileGateway)
        {
            _fileGateway = fileGateway;
        }

        public IredesChecksumValidationResult Validate(IredesFileInfo iredesFileInfo)
        {
            var result = new IredesChecksumValidationResult();
            try
            {
                ValidateWithoutErrorHandling(iredesFileInfo, result);
            }
            catch (Exception ex)
            {
                result.IsValid = false;
                result.ErrorMessage = Resources.FAILED_TO_VALIDATE_CHECKSUM + ":" + Environment.NewLine + ex.Message;
            }
            return result;
        }

        private void ValidateWithoutErrorHandling(IredesFileInfo iredesFileInfo, IredesChecksumValidationResult result)
        {
            var checksumUtilities = new IredesCheckSumUtilities();

            string xmlDataInFile = _fileGateway.ReadAllText(iredesFileInfo.FilePath);

            string readCheckSumFromXml = checksumUtilities.ReadCheckSumFromXml(xmlDataInFile);
            uint calculatedCheckSum = checksumUtilities.GenerateCheckSumFromXml(xmlDataInFile);
            uint checkSumFromFile;
            // Versions 1.2 and 1.2AC store hex and the others store decimal. A stored 00ABCDEF
            // parses to 0xABCDEF for 1.2 but throws for 1.0, because letters are not decimal
            // digits. A missing tag yields an empty string, which uint.Parse rejects.
            if (iredesFileInfo.IredesVersion == IredesVersionEnum._1_2 || iredesFileInfo.IredesVersion == IredesVersionEnum._1_2AC)
                checkSumFromFile = uint.Parse(readCheckSumFromXml, NumberStyles.HexNumber);
            else
                checkSumFromFile = uint.Parse(readCheckSumFromXml);

            result.IsValid = checkSumFromFile == calculatedCheckSum;
            if (!result.IsValid)
            {
                // The stored text is shown with leading zeros removed and upper-cased, so 00abcdef
                // appears as ABCDEF.
                result.ErrorMessage = Resources.ERROR.ToUpper() + ": " + Resources.INVALID_CHECKSUM + " (" + readCheckSumFromXml.TrimStart('0').ToUpper() + ").";
            }
        }
    }
}
