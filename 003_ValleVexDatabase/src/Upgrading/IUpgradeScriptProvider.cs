/*
 * Declares the source of available upgrade scripts.
 */
using System.Collections.Generic;
using ValleVex.Extensions;

namespace ValleVex.Database.Upgrading
{

    public interface IUpgradeScriptProvider
    {
        IEnumerable<UpgradeScript> GetUpgradeScripts();
    }
}
