/*
 * Loads an embedded SQL script from a given assembly and splits it into statements through the
 * preprocessor. A resource that cannot be found raises UpgradeScriptNotFoundException naming it.
 */
using System.Collections.Generic;
using System.Reflection;
using ValleVex.Utils;

namespace ValleVex.Database.Upgrading
{
    public class SqlScriptLoader : ISqlScriptLoader
    {
        private readonly ISqlScriptPreProcessor _sqlScriptPreProcessor;
        private readonly IResourceFinderService _resourceFinderService;

        public SqlScriptLoader(ISqlScriptPreProcessor sqlScriptPreProcessor,
                               IResourceFinderService resourceFinderService)
        {
            _resourceFinderService = resourceFinderService;
            _sqlScriptPreProcessor = sqlScriptPreProcessor;
        }

        public IEnumerable<string> LoadStatements(Assembly assembly, string resourceName)
        {
            // This assigns the assembly on the shared finder service, which keeps it after the
            // call.
            _resourceFinderService.Assembly = assembly;
            return _resourceFinderService.FindResource(resourceName)
                                         .Fold(content => _sqlScriptPreProcessor.Process(content),
                                               () => { throw new UpgradeScriptNotFoundException(resourceName); });
        }
    }
}
