/*
 * Lets a subclass list script files per version. The constructor points the factory at the
 * subclass's own assembly, since GetType() gives the runtime type. GetUpgradeScripts is lazy, so
 * each enumeration reloads the files.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValleVex.Database.Upgrading
{
    public abstract class UpgradeScriptProviderBase : IUpgradeScriptProvider
    {
        protected abstract UpgradeScriptList UpgradeScripts { get; }
        private readonly IUpgradeScriptFactory _upgradeScriptFactory;

        protected UpgradeScriptProviderBase(IUpgradeScriptFactory upgradeScriptFactory)
        {
            _upgradeScriptFactory = upgradeScriptFactory;
            _upgradeScriptFactory.UpgradeScriptsAssembly = GetType().Assembly;
        }

        public IEnumerable<UpgradeScript> GetUpgradeScripts()
        {
            // Scripts come out in the dictionary's enumeration order.
            return UpgradeScripts.Select(x => _upgradeScriptFactory.CreateUpgradeScript(x.Key, x.Value));
        }

        protected class UpgradeScriptList : Dictionary<int, string[]>
        {
            /// <summary>
            /// Lets a collection initializer write { 2, "a.sql", "b.sql" }. A repeated version
            /// throws, as Dictionary.Add does.
            /// </summary>
            public void Add(int version, params string[] scriptFileNames)
            {
                base.Add(version, scriptFileNames);
            }
        }
    }
}
