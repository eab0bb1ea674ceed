/*
 * Gives the base file validator the event-log file type validators. A "DREventLog" root is handled
 * by the 1.0 parser. A "DREvent" root goes either to an equipment-type validator tied to "roc"
 * with the D65 parser, or to the 1.2 parser. Both plain XML validators share one schema validator.
 * The file gateway and loader are passed to the base and also kept here, because the equipment
 * validator needs them directly.
 */
using System.Collections.Generic;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.IredesParsing;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Io;
using Atlas.Sm.Domain.Services.EventLogImport;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class EventLogFileValidator : FileValidatorBase<IredesEventLog>, IEventLogFileValidator
    {
        private readonly IPitViperEventLog_1_0_Parser _pitViperEventLog_1_0_Parser;
        private readonly IPitViperEventLog_1_2_Parser _pitViperEventLog_1_2_Parser;
        private readonly ID65EventLogParser _id65EventLogParser;
        private readonly IEventLogPitViperSchemaValidator _pitViperSchemaValidator;
        private readonly IFileGateway _fileGateway;
        private readonly IFileLoader _fileLoader;
        private readonly IXmlFileScanner _xmlFileScanner;
        private readonly IIredesHeaderParser _iredesHeaderParser;

        /// <summary>
        /// fileGateway and fileLoader go to the base constructor and are also stored locally for
        /// EquipmentTypeValidator.
        /// </summary>
        public EventLogFileValidator(IPitViperEventLog_1_0_Parser pitViperEventLog_1_0_Parser, IPitViperEventLog_1_2_Parser pitViperPitViperEventLog_1_2_Parser, ID65EventLogParser id65EventLogParser, IEventLogPitViperSchemaValidator pitViperSchemaValidator, IFileGateway fileGateway, IFileLoader fileLoader, IXmlFileScanner xmlFileScanner, IIredesHeaderParser iredesHeaderParser) : base(fileGateway, fileLoader)
        {
            _iredesHeaderParser = iredesHeaderParser;
            _xmlFileScanner = xmlFileScanner;
            _fileLoader = fileLoader;
            _fileGateway = fileGateway;
            _pitViperEventLog_1_0_Parser = pitViperEventLog_1_0_Parser;
            _pitViperEventLog_1_2_Parser = pitViperPitViperEventLog_1_2_Parser;
            _id65EventLogParser = id65EventLogParser;
            _pitViperSchemaValidator = pitViperSchemaValidator;
        }

        protected override IEnumerable<IFileTypeValidator<IredesEventLog>> FileTypeValidators
        {
            get
            {
                // A new array is built on each access. The two "DREvent" entries differ only in
                // the equipment argument "roc" and the parser they use.
                return new FileTypeValidator<IredesEventLog>[]
                {
                    CreateXmlFileTypeValidator("DREventLog", _pitViperEventLog_1_0_Parser, _pitViperSchemaValidator),
                    new EquipmentTypeValidator<IredesEventLog>("DREvent", "roc", _fileGateway, _id65EventLogParser, _fileLoader, _xmlFileScanner, _iredesHeaderParser),
                    CreateXmlFileTypeValidator("DREvent", _pitViperEventLog_1_2_Parser, _pitViperSchemaValidator),
                };
            }
        }
    }
}
