using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ValleVex.Database.Upgrading
{
    /// <summary>
    /// Builds an UpgradeScript by loading each named file from UpgradeScriptsAssembly and joining
    /// their statements in file order. The assembly must be set before CreateUpgradeScript is
    /// called.
    /// </summary>
    public class UpgradeScriptFactory : IUpgradeScriptFactory
    {
        private readonly ISqlScriptLoader _sqlScriptLoader;
        public Assembly UpgradeScriptsAssembly { get; set; }

        public UpgradeScriptFactory(ISqlScriptLoader sqlScriptLoader)
        {
            _sqlScriptLoader = sqlScriptLoader;
        }

        public UpgradeScript CreateUpgradeScript(int version, params string[] scriptFileNames)
        {
            // ToList loads every file immediately, so a missing file throws here rather than when
            // the script runs.
            var statements = scriptFileNames.SelectMany(ReadScript).ToList();
            return new UpgradeScript(version, statements);
        }

        private IEnumerable<string> ReadScript(string scriptFileName)
        {
            return _sqlScriptLoader.LoadStatements(UpgradeScriptsAssembly, scriptFileName);
        }
    }
}
