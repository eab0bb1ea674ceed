/*
 * Maps each tried IREDES version to its schema result and answers which results are valid, or
 * which result belongs to a given version. IredesSchemaValidatorBase fills it and adds each
 * version at most once.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    using System.Collections.Generic;
    using System.Linq;

    internal class SchemaValidationResultCollection
    {
        private readonly Dictionary<IredesVersionEnum, SchemaValidationResult> _versionToResultDictionary =
            new Dictionary<IredesVersionEnum, SchemaValidationResult>();

        public void Add(IredesVersionEnum iredesVersion, SchemaValidationResult result)
        {
            // Dictionary.Add throws ArgumentException on a duplicate version.
            _versionToResultDictionary.Add(iredesVersion, result);
        }

        public IEnumerable<SchemaValidationResult> ValidResults
        {
            // Filtered lazily, so it reflects results added later.
            get { return _versionToResultDictionary.Values.Where(result => result.IsValid); }
        }

        public bool ContainsValidResults => ValidResults.Any();


        public SchemaValidationResult GetResultForVersion(IredesVersionEnum version)
        {
            if (_versionToResultDictionary.ContainsKey(version))
            {
                return _versionToResultDictionary[version];
            }
            // This is the fallback when the version was never tried; it throws
            // InvalidOperationException if nothing was added.
            return _versionToResultDictionary.Values.Last();
        }
    }
}
