/*
 * Caps another provider's scripts at a target version, inclusive. For example, a target of 4 over
 * scripts 1 to 6 yields 1 to 4. ToList makes the wrapped scripts get created once for each call.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValleVex.Database.Upgrading
{
    public class ToSpecificVersionUpgradeScriptProvider : IUpgradeScriptProvider
    {
        private readonly IUpgradeScriptProvider _upgradeScriptProvider;
        private readonly int _upgradeTo;

        public ToSpecificVersionUpgradeScriptProvider(int upgradeTo,
                                                      IUpgradeScriptProvider upgradeScriptProvider)
        {
            _upgradeTo = upgradeTo;
            _upgradeScriptProvider = upgradeScriptProvider;
        }

        public IEnumerable<UpgradeScript> GetUpgradeScripts()
        {
            return _upgradeScriptProvider.GetUpgradeScripts()
                                         .Where(x => x.Version <= _upgradeTo)
                                         .ToList();
        }
    }
}
