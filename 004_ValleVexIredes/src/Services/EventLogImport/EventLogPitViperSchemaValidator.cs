/*
 * Gives the shared faulty-IREDES schema validator base the PitViper drill-rig schema location,
 * passing the checksum validator, schema validator and file info reader straight to the base
 * constructor unchanged.
 */
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesValidation;
using System.Collections.Generic;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class EventLogPitViperSchemaValidator : FaultyIredesSchemaValidator, IEventLogPitViperSchemaValidator
    {
        public EventLogPitViperSchemaValidator(
            IFaultyIredesChecksumValidator checksumValidator,
            ISchemaValidator validator,
            IIredesFileInfoReader iredesFileInfoReader)
            : base(checksumValidator, validator, iredesFileInfoReader)
        { }

        /// <summary>
        /// A new dictionary is built on each read, and only version 1.2 has an entry, mapping it to
        /// a relative path for the PitViper DrillRig.xsd.
        /// </summary>
        protected override Dictionary<IredesVersionEnum, string> IredesSchemaPaths =>
            new Dictionary<IredesVersionEnum, string>
            {
                { IredesVersionEnum._1_2, @"IREDES_V1.2.3_PitViper\xml\DR-DrillRig_V1.2\DrillRig.xsd" },
            };
    }
}
