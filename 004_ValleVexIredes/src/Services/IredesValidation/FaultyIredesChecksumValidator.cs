    /*
     * Checks the CRC32 checksum stored in a file against one recomputed from the file's contents.
     * Validate reads the bytes, decodes them as UTF-8, takes the text after a "ChkSum>" marker up
     * to the next '<' and parses it, as decimal for IREDES 1.0 and as hexadecimal otherwise. If it
     * parses, that checksum text is removed from the contents, which are then re-encoded and
     * hashed, so the stored value is not part of its own input. The intermediate results live in
     * fields that each Validate call overwrites in this order, and the private steps rely on that
     * sequence.
     */
    using System.Globalization;
    using ValleVex.Io;
    using ValleVex.Iredes.Properties;
    using ValleVex.Iredes.Services.ImportUtils;
    using ValleVex.Utils;

    namespace ValleVex.Iredes.Services.IredesValidation
    {
        public class FaultyIredesChecksumValidator : IFaultyIredesChecksumValidator
        {
            private readonly IFileGateway _fileGateway;
            private readonly Utf8EncodingWithoutByteOrderMark _encoding;
            /// <summary>
            /// Character offsets into _contents; they are meaningful only while
            /// _actualChecksumWasFound is true.
            /// </summary>
            private int _checksumStartPosition;
            private int _checksumEndPosition;
            private int _checksumCharacterCount;

            private string _contents;
            private uint _actualChecksum;
            private uint _expectedChecksum;
            private IredesChecksumValidationResult _validationResult;
            private bool _actualChecksumWasParsable;
            private bool _actualChecksumWasFound;
            private IredesVersionEnum _iredesVersion;
            
            public FaultyIredesChecksumValidator(IFileGateway fileGateway)
            {
                _fileGateway = fileGateway;
                _encoding = new Utf8EncodingWithoutByteOrderMark();
            }
            
            public IredesChecksumValidationResult Validate(IredesFileInfo iredesFileInfo)
            {
                GetContentsFromIredesFile(iredesFileInfo);
                ExtractActualChecksum();

                // Without a parsable stored value there is nothing to strip, so the hash step is
                // skipped and the result is invalid.
                if (_actualChecksumWasParsable)
                {
                    StripActualChecksumFromContents();
                    CalculateExpectedChecksum();
                }

                BuildValidationResult();
                return _validationResult;
            }

            private void BuildValidationResult()
            {
                _validationResult = new IredesChecksumValidationResult();
                // The result is valid only when the checksum was both found and parsed and equals
                // the recomputed CRC; in every other case an error message is added.
                _validationResult.IsValid = ActualChecksumWasParsed() && _actualChecksum == _expectedChecksum;

                if (!_validationResult.IsValid)
                {
                    BuildErrorMessage();
                }
            }

            private bool ActualChecksumWasParsed()
            {
                return _actualChecksumWasFound && _actualChecksumWasParsable;
            }

            /// <summary>
            /// Both values are formatted as the file writes them, in plain decimal for IREDES 1.0
            /// and otherwise as eight upper-case hex digits, so 255 shows as 000000FF. A missing or
            /// unparsable stored checksum replaces the actual value with the matching resource
            /// text.
            /// </summary>
            private void BuildErrorMessage()
            {
                string actualChecksumString;

                if (_iredesVersion == IredesVersionEnum._1_0)
                {
                    actualChecksumString = _actualChecksum.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    actualChecksumString = _actualChecksum.ToString("X8", CultureInfo.InvariantCulture);
                }

                if (!_actualChecksumWasFound)
                {
                    actualChecksumString = Resources.CHECKSUM_IS_MISSING;
                }
                else if (!_actualChecksumWasParsable)
                {
                    actualChecksumString = Resources.CHECKSUM_IS_NOT_PARSABLE;
                }

                string expectedChecksumString;
                if (_iredesVersion == IredesVersionEnum._1_0)
                {
                    expectedChecksumString = _expectedChecksum.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    expectedChecksumString = _expectedChecksum.ToString("X8", CultureInfo.InvariantCulture);
                }
                _validationResult.ErrorMessage =
                    string.Format(Resources.EXPECTED_CHECKSUM, expectedChecksumString) + System.Environment.NewLine +
                    string.Format(Resources.ACTUAL_CHECKSUM, actualChecksumString);
            }

            private void StripActualChecksumFromContents()
            {
                // Removes only the value characters and leaves the surrounding markup in the text
                // that is hashed.
                _contents = _contents.Remove(_checksumStartPosition, _checksumCharacterCount);
            }

            private void GetContentsFromIredesFile(IredesFileInfo iredesFileInfo)
            {
                var byteArray = _fileGateway.ReadAllBytes(iredesFileInfo.FilePath);
                _contents = _encoding.GetString(byteArray);
                _iredesVersion = iredesFileInfo.IredesVersion;
            }

            private void CalculateExpectedChecksum()
            {
                var bytes = _encoding.GetBytes(_contents);
                var crc = new Crc32();
                crc.ComputeHash(bytes);

                _expectedChecksum = crc.CrcValue;
            }

            private void ExtractActualChecksum()
            {
                // This flag is reset first because the fields still hold values from the previous
                // Validate call.
                _actualChecksumWasParsable = false;
                FindChecksumPosition();

                if (!_actualChecksumWasFound)
                {
                    return;
                }

                var actualChecksumString = _contents.Substring(_checksumStartPosition, _checksumCharacterCount);
                if (_iredesVersion == IredesVersionEnum._1_0)
                {
                    // IREDES 1.0 stores the value in decimal, so "255" parses to 255; other
                    // versions use hex, where "000000FF" also gives 255.
                    _actualChecksumWasParsable = uint.TryParse(actualChecksumString, out _actualChecksum);
                }
                else
                {
                    _actualChecksumWasParsable = uint.TryParse(actualChecksumString, 
                                                NumberStyles.HexNumber, null, out _actualChecksum);
                }
            }

            private void FindChecksumPosition()
            {
                // Uses the last occurrence of the marker in the text.
                var checksumElementPosition = _contents.LastIndexOf("ChkSum>");
                _actualChecksumWasFound = checksumElementPosition >= 0;

                if (!_actualChecksumWasFound)
                {
                    return;
                }

                _checksumStartPosition = _contents.LastIndexOf("ChkSum>", checksumElementPosition, System.StringComparison.OrdinalIgnoreCase)
                                         + "ChkSum>".Length;
                // The value runs from just after the marker to the next '<'. If the text after the
                // marker is "1A2B<", the count is 4. A '<' right after the marker gives 0, and no
                // '<' at all makes IndexOf return -1 and the count negative; both cases are
                // treated as not found.
                _checksumEndPosition = _contents.IndexOf("<", _checksumStartPosition, System.StringComparison.OrdinalIgnoreCase);
                _checksumCharacterCount = _checksumEndPosition - _checksumStartPosition;
                _actualChecksumWasFound = _checksumCharacterCount > 0;
            }
        }
    }
