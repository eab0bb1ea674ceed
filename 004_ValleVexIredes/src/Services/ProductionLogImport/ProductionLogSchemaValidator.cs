/*
 * Specialises the inherited IREDES schema validation for production logs: the constructor hands
 * its three dependencies to the base class unchanged, and only the version-to-schema map is
 * overridden, naming the drill rig XSD for versions 1.0 and 1.2.
 */
using System.Collections.Generic;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesValidation;

namespace ValleVex.Iredes.Services.ProductionLogImport
{
    public class ProductionLogSchemaValidator : FaultyIredesSchemaValidator, IProductionLogSchemaValidator
    {
        public ProductionLogSchemaValidator(
            IFaultyIredesChecksumValidator checksumValidator,
            ISchemaValidator validator,
            IIredesFileInfoReader iredesFileInfoReader
            ) : base(checksumValidator, validator, iredesFileInfoReader)
        {
            
        }

        /// <summary>
        /// The expression body builds a new dictionary on every read, so changes made to one
        /// returned map never reach later reads.
        /// </summary>
        protected override Dictionary<IredesVersionEnum, string> IredesSchemaPaths => new Dictionary<IredesVersionEnum, string>
                               {
                                   { IredesVersionEnum._1_0, @"IREDES_V1.0\xml\DrillRig-DR\DrillRig.xsd" },
                                   { IredesVersionEnum._1_2, @"IREDES_V1.2.3\xml\DR-DrillRig_V1.2\DrillRig.xsd" },
                               };
    }
}
