/*
 * Schema validation for drill plan files; its only addition is the table that maps each IREDES
 * version to an XSD path. The three dependencies go unchanged to FaultyIredesSchemaValidator. The
 * property builds a new dictionary on each read, and it lists only versions 1.0 and 1.2, so other
 * versions have no schema entry here.
 */
using System.Collections.Generic;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesValidation;

namespace ValleVex.Iredes.Services.DrillPlanImport
{
    public class DrillPlanSchemaValidator : FaultyIredesSchemaValidator, IDrillPlanSchemaValidator
    {
        public DrillPlanSchemaValidator(
            IFaultyIredesChecksumValidator checksumValidator,
            ISchemaValidator validator,
            IIredesFileInfoReader iredesFileInfoReader
            ) : base(checksumValidator, validator, iredesFileInfoReader)
        {
        }

        /// <summary>
        /// Drill plans use the same drill rig schemas as the quality and production logs.
        /// </summary>
        protected override Dictionary<IredesVersionEnum, string> IredesSchemaPaths => new Dictionary<IredesVersionEnum, string>
                               {
                                   { IredesVersionEnum._1_0, @"IREDES_V1.0\xml\DrillRig-DR\DrillRig.xsd" },
                                   { IredesVersionEnum._1_2, @"IREDES_V1.2.3\xml\DR-DrillRig_V1.2\DrillRig.xsd" },
                               };
    }
}
