/*
 * Validates an IREDES file against the schemas of several versions and merges checksum validation
 * into each schema result. ValidateFile first reads the file's detected version and namespace into
 * a field. It then tries versions from newest to oldest and stops at the first that passes;
 * subclasses supply the schema path for each version they support. When none passes, the failed
 * result for the detected version is returned, so its errors describe the version the file claims.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using ValleVex.Utils;

    public abstract class IredesSchemaValidatorBase : IIredesSchemaValidator
    {
        private readonly IIredesChecksumValidator _checksumValidator;
        private readonly ISchemaValidator _schemaValidator;
        private readonly IIredesFileInfoReader _iredesFileInfoReader;
        /// <summary>
        /// This is the try order, newest first; it also decides which valid result ValidateFile
        /// returns.
        /// </summary>
        private readonly IredesVersionEnum[] _orderedIredesVersions = { IredesVersionEnum._1_2AC, IredesVersionEnum._1_2, IredesVersionEnum._1_0 };
        /// <summary>
        /// Set by ValidateFile and read by ValidateAgainstSchemas, so ValidateAgainstSchemas only
        /// works after ValidateFile has set it.
        /// </summary>
        private IredesFileInfo _iredesFileInfo;

        protected IredesSchemaValidatorBase(
            IIredesChecksumValidator checksumValidator,
            ISchemaValidator validator,
            IIredesFileInfoReader iredesFileInfoReader)
        {
            _schemaValidator = validator;
            _iredesFileInfoReader = iredesFileInfoReader;
            _checksumValidator = checksumValidator;
        }

        protected virtual Dictionary<IredesVersionEnum, string> IredesSchemaPaths
        {
            // With no schemas, no result is stored, and ValidateFile ends in GetResultForVersion
            // calling Last on an empty collection, which throws InvalidOperationException.
            get { return new Dictionary<IredesVersionEnum, string>(); }
        }

        public virtual SchemaValidationResult ValidateFile(string filePath)
        {
            _iredesFileInfo = _iredesFileInfoReader.GetIRedesVersion(filePath);

            var validationResultCollection = ValidateAgainstSchemas();

            if (validationResultCollection.ContainsValidResults)
            {
                return validationResultCollection.ValidResults.First();
            }

            // For example, a file claiming 1.2 that fails both the 1.2AC and 1.2 schemas gets the
            // 1.2 result. If the detected version had no schema, the last stored result is used.
            return validationResultCollection.GetResultForVersion(_iredesFileInfo.IredesVersion);
        }

        private SchemaValidationResultCollection ValidateAgainstSchemas()
        {
            var validationResultCollection = new SchemaValidationResultCollection();

            // The loop condition stops as soon as any stored result is valid, so later versions
            // are not tried.
            for (var i = 0; i < _orderedIredesVersions.Count() && !validationResultCollection.ContainsValidResults; ++i)
            {
                var iredesVersion = _orderedIredesVersions[i];

                if (IredesSchemaPaths.ContainsKey(iredesVersion))
                {
                    string schemaPath = GetSchemaFilePath(IredesSchemaPaths[iredesVersion]);
                    var validationResult = ValidateAgainstSchemaAndChecksum(schemaPath, _iredesFileInfo);

                    validationResultCollection.Add(iredesVersion, validationResult);
                }
            }

            return validationResultCollection;
        }

        /// <summary>
        /// For relative path a\b.xsd on a system that uses / as the separator, the result is the
        /// assembly directory joined with IREDES/a/b.xsd.
        /// </summary>
        protected string GetSchemaFilePath(string relativePath)
        {
            // Schema files live in an IREDES folder beside the assembly; the backslashes become the
            // platform's separator.
            return Path.Combine(AcEnvironment.AssemblyDirectory, $"IREDES\\{relativePath}".Replace('\\', Path.DirectorySeparatorChar));
        }

        protected SchemaValidationResult ValidateAgainstSchemaAndChecksum(string schemaPath, IredesFileInfo iredesFileInfo)
        {
            var schemaValidationResult = _schemaValidator.ValidateSchema(schemaPath, iredesFileInfo.NameSpace, iredesFileInfo.FilePath);

            // The checksum check uses the version detected from the file, not the schema version
            // being tried. It therefore gives the same verdict on every attempt, and a bad
            // checksum makes every attempt invalid.
            ValidateChecksum(schemaValidationResult, iredesFileInfo);
            return schemaValidationResult;
        }

        private void ValidateChecksum(SchemaValidationResult schemaValidationResult, IredesFileInfo iredesFileInfo)
        {
            var checksumValidationResult = _checksumValidator.Validate(iredesFileInfo);
            if (!checksumValidationResult.IsValid)
            {
                // A bad checksum marks even a schema-valid result invalid and appends its message.
                schemaValidationResult.IsValid = false;
                schemaValidationResult.AddErrorMessage(checksumValidationResult.ErrorMessage);
            }
        }
    }
}
