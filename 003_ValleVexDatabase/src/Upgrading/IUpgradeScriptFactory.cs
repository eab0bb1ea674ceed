/*
 * Declares building an UpgradeScript for a version from named script files in a configurable
 * assembly.
 */
using System.Reflection;
using ValleVex.Extensions;

namespace ValleVex.Database.Upgrading
{
    public interface IUpgradeScriptFactory
    {
        UpgradeScript CreateUpgradeScript(int version, params string[] scriptFileNames);
        Assembly UpgradeScriptsAssembly { get; set; }
    }
}
