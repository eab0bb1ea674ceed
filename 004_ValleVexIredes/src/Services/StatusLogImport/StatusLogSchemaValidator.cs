/*
 * Adapts the inherited schema validation for status log imports by supplying only the
 * version-to-schema map, and passes its checksum validator, schema validator and file info reader
 * unchanged to the base constructor.
 */
using System.Collections.Generic;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesValidation;

namespace ValleVex.Iredes.Services.StatusLogImport
{
    public class StatusLogSchemaValidator : FaultyIredesSchemaValidator, IStatusLogSchemaValidator
    {
        public StatusLogSchemaValidator(IFaultyIredesChecksumValidator checksumValidator, ISchemaValidator validator, IIredesFileInfoReader iredesFileInfoReader)
            : base(checksumValidator, validator, iredesFileInfoReader)
        {
        }

        /// <summary>
        /// Each access builds a new dictionary whose single entry maps version 1.2 to a relative
        /// DrillRig XSD path.
        /// </summary>
        protected override Dictionary<IredesVersionEnum, string> IredesSchemaPaths => new Dictionary<IredesVersionEnum, string>
        {
            { IredesVersionEnum._1_2, "IREDES_V1.2.3_PitViper\\xml\\DR-DrillRig_V1.2\\DrillRig.xsd" },
        };
    }
}
