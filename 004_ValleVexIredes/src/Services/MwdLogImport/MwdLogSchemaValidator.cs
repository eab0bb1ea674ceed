/*
 * Reuses the faulty-IREDES validation unchanged and only replaces the version-to-schema map,
 * pointing both listed IREDES versions at DrillRig XSD files.
 */
using System.Collections.Generic;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesValidation;

namespace ValleVex.Iredes.Services.MwdLogImport
{
    public class MwdLogSchemaValidator : FaultyIredesSchemaValidator, IMwdLogSchemaValidator
    {
        protected override Dictionary<IredesVersionEnum, string> IredesSchemaPaths
        {
            get
            {
                // A new dictionary is built on every read, so changes a caller makes to the
                // returned map don't carry over; only versions 1.0 and 1.2 get entries, with
                // relative backslash-separated paths.
                return new Dictionary<IredesVersionEnum, string>
                       {
                           {
                               IredesVersionEnum._1_0,
                               @"IREDES_V1.0\xml\DrillRig-DR\DrillRig.xsd"
                           },
                           {
                               IredesVersionEnum._1_2,
                               @"IREDES_V1.2.3\xml\DR-DrillRig_V1.2\DrillRig.xsd"
                           }
                       };
            }
        }

        public MwdLogSchemaValidator(IFaultyIredesChecksumValidator checksumValidator, ISchemaValidator validator, IIredesFileInfoReader iredesFileInfoReader)
            : base(checksumValidator, validator, iredesFileInfoReader)
        {
        }
    }
}
