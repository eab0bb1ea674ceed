/*
 * Looks up a version in the subclass's map of factories. Each hit creates a fresh action through
 * its factory, and a version with no entry gives Nothing.
 */
using System;
using System.Collections.Generic;

namespace ValleVex.Database.Upgrading
{
    public abstract class UpgradeActionProviderBase : IUpgradeActionProvider
    {
        protected abstract UpgradeActionList UpgradeActions { get; }

        public Maybe<IUpgradeAction> GetUpgradeAction(int version)
        {
            if (!UpgradeActions.TryGetValue(version, out var createFunc))
            {
                return Maybe<IUpgradeAction>.Nothing;
            }

            return Maybe<IUpgradeAction>.Just(createFunc());
        }

        /// <summary>
        /// Maps a version number to a function that creates that version's action.
        /// </summary>
        protected class UpgradeActionList : Dictionary<int, Func<IUpgradeAction>>
        {
        }
    }
}
