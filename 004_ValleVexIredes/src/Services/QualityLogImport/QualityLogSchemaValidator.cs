/*
 * Does the same for quality logs: the three dependencies go straight to the inherited validator,
 * and only the version-to-schema map is overridden.
 */
using System.Collections.Generic;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesValidation;

namespace ValleVex.Iredes.Services.QualityLogImport
{
    public class QualityLogSchemaValidator : FaultyIredesSchemaValidator, IQualityLogSchemaValidator
    {
        public QualityLogSchemaValidator(
            IFaultyIredesChecksumValidator checksumValidator,
            ISchemaValidator validator,
            IIredesFileInfoReader iredesFileInfoReader
            ) : base(checksumValidator, validator, iredesFileInfoReader)
        {
        }

        /// <summary>
        /// Maps the same two versions to the same drill rig XSD paths as the production log
        /// validator, building a new dictionary on each access.
        /// </summary>
        protected override Dictionary<IredesVersionEnum, string> IredesSchemaPaths => new Dictionary<IredesVersionEnum, string>
                               {
                                   { IredesVersionEnum._1_0, @"IREDES_V1.0\xml\DrillRig-DR\DrillRig.xsd" },
                                   { IredesVersionEnum._1_2, @"IREDES_V1.2.3\xml\DR-DrillRig_V1.2\DrillRig.xsd" },
                               };
    }
}
