/*
 * Gives the shared faulty-IREDES schema validator base the D65 drill-rig schema location, passing
 * the checksum validator, schema validator and file info reader straight to the base constructor.
 */
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesValidation;
using System.Collections.Generic;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class EventLogD65SchemaValidator : FaultyIredesSchemaValidator, IEventLogD65SchemaValidator
    {
        public EventLogD65SchemaValidator(
            IFaultyIredesChecksumValidator checksumValidator,
            ISchemaValidator validator,
            IIredesFileInfoReader iredesFileInfoReader)
            : base(checksumValidator, validator, iredesFileInfoReader)
        { }

        /// <summary>
        /// A new dictionary is built on each read, and only version 1.2 has an entry, mapping it to
        /// a relative path for the D65 DrillRig.xsd.
        /// </summary>
        protected override Dictionary<IredesVersionEnum, string> IredesSchemaPaths =>
            new Dictionary<IredesVersionEnum, string>
            {
                { IredesVersionEnum._1_2, @"IREDES_V1.2.3_D65\xml\DR-DrillRig_V1.2\DrillRig.xsd" },
            };
    }
}
