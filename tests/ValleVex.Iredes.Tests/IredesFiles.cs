/*
 * Shared base for the IREDES tests. It builds IREDES XML text, writes it with a matching checksum
 * into a per-instance temp folder, and wires each file validator with its parsers, schema
 * validator and file access. Xml puts an empty checksum element before the closing root tag, and
 * Write replaces it with the CRC-32 of the text as it stood; FaultyIredesChecksumValidator accepts
 * that value, and every schema validator here is built around it. The validator factories build
 * new objects on each call, apart from the static file gateway and loader.
 */
using System.Text;
using ValleVex.Io;
using ValleVex.Iredes.Services.DrillPlanImport;
using ValleVex.Iredes.Services.EventLogImport;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesParsing;
using ValleVex.Iredes.Services.IredesValidation;
using ValleVex.Iredes.Services.MwdLogImport;
using ValleVex.Iredes.Services.ProductionLogImport;
using ValleVex.Iredes.Services.QualityLogImport;
using ValleVex.Iredes.Services.StatusLogImport;
using ValleVex.Iredes.Services;
using ValleVex.Logging;
using ValleVex.Utils;
using Atlas.Sm.Domain.Services.EventLogImport;

namespace ValleVex.Iredes.Tests
{
    /// <summary>
    /// Writes small IREDES files into a temp folder deleted after each test and builds the file
    /// validators the way their constructors ask.
    /// </summary>
    public abstract class IredesFiles : IDisposable
    {
        /// <summary>
        /// Every time in the generated files uses this one timestamp, so start and end times are
        /// equal.
        /// </summary>
        public const string Time = "2024-03-01T08:00:00";
        /// <summary>
        /// A placeholder that Xml appends and that Write, or a test, replaces.
        /// </summary>
        public const string EmptyChecksum = "<IR:ChkSum></IR:ChkSum>";

        /// <summary>
        /// Created when the instance is built. xUnit makes one instance per test and disposes it
        /// afterwards, which deletes the folder and everything in it.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("iredes").FullName;

        public string Folder() => _folder;

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// EqpType defaults to a generic rig name. Tests pass RocD65 or Pit Viper names to steer
        /// which parser is used.
        /// </summary>
        public static string GenHead(string eqpType = "Test rig", string eqpInfo = "") =>
            $"<IR:GenHead><IR:FileCreateDate>{Time}</IR:FileCreateDate><IR:EqpType>{eqpType}</IR:EqpType><IR:EqpInfo>{eqpInfo}</IR:EqpInfo></IR:GenHead>";

        /// <summary>
        /// GenHead followed by ReportId R1 and the start and end log times.
        /// </summary>
        public static string LogHeader(string eqpType = "Test rig", string eqpInfo = "") =>
            GenHead(eqpType, eqpInfo) + $"<IR:ReportId>R1</IR:ReportId><IR:StartLogTime>{Time}</IR:StartLogTime><IR:EndLogTime>{Time}</IR:EndLogTime>";

        /// <summary>
        /// Defaults to V 1.2. The default namespace is DrillRig's, and IR is the prefix for the
        /// common elements. The version is written as IRVersion="V x", which is the text Write
        /// looks for.
        /// </summary>
        public static string Xml(string root, string body, string version = "V 1.2") =>
            $"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{root} IRVersion=\"{version}\" xmlns=\"http://www.iredes.org/xml/DrillRig\" xmlns:IR=\"http://www.iredes.org/xml\">{body}{EmptyChecksum}</{root}>";

        /// <summary>
        /// Fills the empty checksum element with the CRC-32 of the text as it stands, in decimal for
        /// version 1.0 and hex otherwise, which is what the schema validators check.
        /// </summary>
        public static string Write(string folder, string name, string xml)
        {
            // The CRC is taken over the UTF-8 bytes of the text while the checksum element is
            // still empty.
            var crc = new Crc32Algorithm().CreateChecksum(Encoding.UTF8.GetBytes(xml));
            // Any quoted "V 1.0" in the text counts, not only the root attribute. V 1.0 takes
            // decimal and anything else takes eight hex digits, so a CRC of 255 becomes 255 or
            // 000000FF.
            var checksum = xml.Contains("\"V 1.0\"") ? crc.ToString() : crc.ToString("X8");
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, xml.Replace(EmptyChecksum, $"<IR:ChkSum>{checksum}</IR:ChkSum>"));
            return path;
        }

        /// <summary>
        /// Static, so every test and validator shares them; both log to a NullLogger.
        /// </summary>
        public static readonly IFileGateway Files = new FileGateway(new NullLogger());
        public static readonly IFileLoader Loader = new FileLoader(new NullLogger());
        /// <summary>
        /// Returns a new parser on each access.
        /// </summary>
        public static IredesHeaderParser Header => new IredesHeaderParser();

        /// <summary>
        /// Hands each schema validator its checksum validator, XML schema validator and file info
        /// reader. The checksum validator is the faulty one, which accepts files made by Write.
        /// </summary>
        private static T Schema<T>(Func<IFaultyIredesChecksumValidator, ISchemaValidator, IIredesFileInfoReader, T> create) =>
            create(new FaultyIredesChecksumValidator(Files), new SchemaValidator(), new IredesFileInfoReader());

        public static DrillPlanFileValidator DrillPlan() => new DrillPlanFileValidator(
            new DrillPlanParser(Header, new PositionDataParser(), new IredesDrillPlanHoleParser()),
            Schema((c, s, r) => new DrillPlanSchemaValidator(c, s, r)), Files, Loader);

        public static QualityLogFileValidator QualityLog() => new QualityLogFileValidator(
            new IredesQualityLogParser(Header, new PositionDataParser(), new IredesQualityLogHoleParser(), new AutoModeParser(), new EquipmentTypeIndicator()),
            Schema((c, s, r) => new QualityLogSchemaValidator(c, s, r)), Files, Loader);

        public static MwdLogFileValidator MwdLog() => new MwdLogFileValidator(
            new MwdLogParser(Header, new DrillMethodParser()),
            Schema((c, s, r) => new MwdLogSchemaValidator(c, s, r)), Files, Loader);

        public static ProductionLogFileValidator ProductionLog() => new ProductionLogFileValidator(
            new ProductionLogParser(Header),
            Schema((c, s, r) => new ProductionLogSchemaValidator(c, s, r)), Files, Loader);

        /// <summary>
        /// The header parser and the scanner go in alongside the two parsers; the tests show that
        /// the choice between the parsers follows EqpType.
        /// </summary>
        public static StatusLogFileValidator StatusLog() => new StatusLogFileValidator(
            new StatusLogParser(Header), new StatusLogD65Parser(Header),
            Schema((c, s, r) => new StatusLogSchemaValidator(c, s, r)), Files, Header, Loader, new XmlFileScanner());

        public static EventLogFileValidator EventLog()
        {
            // One 1.2 format and one state-event parser are shared by the Pit Viper 1.2 and D65
            // parsers, while the 1.0 parser gets its own 1.0 format instances.
            var format12 = new IredesEventLog_1_2_Format();
            var stateParser12 = new Iredes_1_2_StateEventParser(format12);
            // One Pit Viper event-log schema validator serves all three parsers.
            return new EventLogFileValidator(
                new PitViperEventLog_1_0_Parser(Header, new IredesEventLog_1_0_Format(), new Iredes_1_0_StateEventParser(new IredesEventLog_1_0_Format())),
                new PitViperEventLog_1_2_Parser(Header, format12, new IredesPitViperEcmFaultXElementParser(), stateParser12, new MacAddressValidator()),
                new D65EventLogParser(Header, new IredesD65MachineStateXElementParser(), new IredesOperatorLoginXElementParser(),
                    new IredesDelayXElementParser(), new IredesD65EcmFaultCodeXElementParser(), stateParser12),
                Schema((c, s, r) => new EventLogPitViperSchemaValidator(c, s, r)), Files, Loader, new XmlFileScanner(), Header);
        }
    }
}
