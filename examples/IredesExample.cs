/*
 * Builds one validator for each IREDES kind the library reads: drill plan, quality log, MWD log,
 * production log, status log and event log. All of them are built from shared helpers, and all are
 * run on one path. The first report that is not null, in that order, is printed, or a fallback
 * line when none accepts the file.
 */
using Atlas.Sm.Domain.Services.EventLogImport;
using ValleVex.Io;
using ValleVex.Iredes.Services;
using ValleVex.Iredes.Services.DrillPlanImport;
using ValleVex.Iredes.Services.EventLogImport;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesParsing;
using ValleVex.Iredes.Services.IredesValidation;
using ValleVex.Iredes.Services.MwdLogImport;
using ValleVex.Iredes.Services.ProductionLogImport;
using ValleVex.Iredes.Services.QualityLogImport;
using ValleVex.Iredes.Services.StatusLogImport;
using ValleVex.Logging;
using ValleVex.Utils;

namespace Examples
{
    // Validates an IREDES file (schema and checksum) with the validator of its kind and prints what was parsed.
    public static class IredesExample
    {
        public static void Run(string[] args)
        {
            // Without an argument, a sample path relative to the current directory is used.
            var path = args.Length > 0 ? args[0] : "examples/samples/iredes-quality-log.xml";
            var files = new FileGateway(new NullLogger());
            var loader = new FileLoader(new NullLogger());
            var header = new IredesHeaderParser();
            // One checksum validator, one schema validator and one file-info reader are shared by
            // every schema validator below.
            var checksum = new FaultyIredesChecksumValidator(files);
            var schema = new SchemaValidator();
            var info = new IredesFileInfoReader();
            // The 1.2 event format and its state parser are shared by the 1.2 PitViper parser and
            // the D65 parser.
            var format12 = new IredesEventLog_1_2_Format();
            var state12 = new Iredes_1_2_StateEventParser(format12);

            // The array initializer calls Report for every kind before FirstOrDefault looks at the
            // results. So each validator reads the file even after an earlier one has matched, and
            // the order only decides which report is printed.
            var report = new[]
            {
                Report(new DrillPlanFileValidator(new DrillPlanParser(header, new PositionDataParser(), new IredesDrillPlanHoleParser()),
                    new DrillPlanSchemaValidator(checksum, schema, info), files, loader), path, x => $"drill plan {x.PlanId} with {x.Holes.Count()} holes"),
                Report(new QualityLogFileValidator(new IredesQualityLogParser(header, new PositionDataParser(), new IredesQualityLogHoleParser(), new AutoModeParser(), new EquipmentTypeIndicator()),
                    new QualityLogSchemaValidator(checksum, schema, info), files, loader), path, x => $"quality log {x.ReportId} with {x.Holes.Count()} drilled holes"),
                Report(new MwdLogFileValidator(new MwdLogParser(header, new DrillMethodParser()), new MwdLogSchemaValidator(checksum, schema, info), files, loader),
                    path, x => $"MWD log of hole {x.HoleId} with {x.Samples.Count()} samples"),
                Report(new ProductionLogFileValidator(new ProductionLogParser(header), new ProductionLogSchemaValidator(checksum, schema, info), files, loader),
                    path, x => $"production log {x.ReportId} with {x.Entries.Count()} entries"),
                Report(new StatusLogFileValidator(new StatusLogParser(header), new StatusLogD65Parser(header), new StatusLogSchemaValidator(checksum, schema, info),
                    files, header, loader, new XmlFileScanner()), path, x => $"{x.GetType().Name} {x.ReportId}"),
                Report(new EventLogFileValidator(
                    new PitViperEventLog_1_0_Parser(header, new IredesEventLog_1_0_Format(), new Iredes_1_0_StateEventParser(new IredesEventLog_1_0_Format())),
                    new PitViperEventLog_1_2_Parser(header, format12, new IredesPitViperEcmFaultXElementParser(), state12, new MacAddressValidator()),
                    new D65EventLogParser(header, new IredesD65MachineStateXElementParser(), new IredesOperatorLoginXElementParser(), new IredesDelayXElementParser(),
                        new IredesD65EcmFaultCodeXElementParser(), state12),
                    new EventLogPitViperSchemaValidator(checksum, schema, info), files, loader, new XmlFileScanner(), header), path, x => $"event log {x.ReportId} with {x.Events.Count} events"),
            }.FirstOrDefault(x => x != null);

            // When every Report gave null, this fallback names the path instead.
            Console.WriteLine(report ?? path + ": not an IREDES file of a kind this library reads");
        }

        /// <summary>
        /// Returns null when ValidateFile yields no result, so FirstOrDefault skips that validator.
        /// Otherwise the report holds the file name and status, adds the parsed description only
        /// when ItemIsParsed, and puts the error message on a new line. TrimEnd drops trailing
        /// whitespace, such as the newline left before an empty error message.
        /// </summary>
        private static string Report<T>(IFileValidator<T> validator, string path, Func<T, string> describe) =>
            validator.ValidateFile(path).Fold(
                result => ($"{result.FileName}: {result.Status}" +
                           (result.ParseResult.ItemIsParsed ? ", parsed " + describe(result.ParseResult.Container) : "") +
                           Environment.NewLine + result.GetErrorMessage()).TrimEnd(),
                () => null);
    }
}
