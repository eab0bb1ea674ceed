/*
 * Imports scanned points from space-separated text in which each row holds at least six numbers:
 * three coordinates followed by three colour components. The text is lexed, parsed into rows, and
 * each row is converted. Lexer and row-definition exceptions are logged and turned into matching
 * error results, while a bad row found during conversion yields an error result directly.
 */
using System.Collections.Generic;
using System.Globalization;
using ValleVex;
using ValleVex.Csv;
using ValleVex.ManagerUtils;
using Microsoft.Extensions.Logging;

namespace Garvobex.Um.Server.Analysis.Tunnels.ImportScannedData
{
    /// <summary>
    ///     Import of ASCII XYZ format
    /// </summary>
    public class XyzFileImporter : IScannedDataImporter
    {
        private readonly ICsvLexer _lexer;
        private readonly ICsvParser _parser;
        private readonly ILogger<XyzFileImporter> _logger;

        public XyzFileImporter(
            ICsvLexer lexer,
            ICsvParser parser,
            ILogger<XyzFileImporter> logger)
        {
            _lexer  = lexer;
            _parser = parser;
            _logger = logger;
        }

        public Result<ScannedDataParseResult> Import(string content)
        {
            // Adding the tokens to a list inside the try forces the lexer's output to be
            // enumerated here, so any exception it throws is caught by the handlers below.
            var tokens = new List<Token>();

            try
            {
                tokens.AddRange(_lexer.Parse(content, ' '));
            }
            catch (InvalidLineEndingException exc)
            {
                _logger.LogError(exc, exc.Message);
                return Result<ScannedDataParseResult>.Error(Error.InvalidLineEnding);
            }
            catch (InvalidCharacterException exc)
            {
                _logger.LogError(exc, exc.Message);
                return Result<ScannedDataParseResult>.Error(Error.InvalidCharacter);
            }
            catch (MissingEndQuoteException exc)
            {
                _logger.LogError(exc, exc.Message);
                return Result<ScannedDataParseResult>.Error(Error.MissingEndQuote);
            }

            try
            {
                // Only InvalidCsvRowDefinitionException is caught here. The per-row results from
                // Convert are combined into one result and wrapped in a ScannedDataParseResult.
                return _parser.Parse(tokens, false)
                    .Select(Convert)
                    .Combine()
                    .Map(x => new ScannedDataParseResult(x));
            }
            catch (InvalidCsvRowDefinitionException exc)
            {
                _logger.LogError(exc, exc.Message);
                return Result<ScannedDataParseResult>.Error(Error.InvalidCsvRowDefinition);
            }
        }

        /// <summary>
        ///     Convert from row format to <see cref="GeoSystemCoordinate"/> and color
        /// </summary>
        private Result<(GeoSystemCoordinate, AcColor)> Convert(IList<string> row)
        {
            // Every column must be numeric, including any beyond the sixth. A row shorter than six
            // columns is returned as an invalid row definition error.
            if (row.Count < 6)
            {
                _logger.LogError($"Row {row} has fewer than six columns");
                return Result<(GeoSystemCoordinate, AcColor)>.Error(Error.InvalidCsvRowDefinition);
            }

            // Sized to the full row so that extra columns are validated too, though only the first
            // six values are used below.
            var values = new double[row.Count];

            for (var i = 0; i < values.Length; i++)
            {
                // InvariantCulture keeps '.' as the decimal separator on every server locale.
                // NumberStyles.Float rejects thousands separators and currency symbols.
                if (double.TryParse(row[i],
                        NumberStyles.Float,
                        CultureInfo.InvariantCulture,
                        out var result))
                {
                    values[i] = result;
                }
                else
                {
                    _logger.LogError($"Failed to parse row {row}, column {i}");
                    // Parsing stops at the first bad column, which is reported as an invalid
                    // character error.
                    return Result<(GeoSystemCoordinate, AcColor)>.Error(Error.InvalidCharacter);
                }
            }

            // The first three values become the coordinate, in column order.
            var geoSystemCoordinate = new GeoSystemCoordinate(values[0], values[1], values[2]);

            // The cast truncates toward zero, so 127.9 becomes 127 and -0.5 becomes 0. Values are
            // not clamped to any range.
            var color = new AcColor((int)values[3], (int)values[4], (int)values[5]);

            return (geoSystemCoordinate, color).ToOk();
        }
    }
}
