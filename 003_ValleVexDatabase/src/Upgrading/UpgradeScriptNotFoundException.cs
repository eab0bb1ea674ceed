using System;

namespace ValleVex.Database.Upgrading
{
    /// <summary>
    /// Reports a missing script resource, building its message from the file name because the base
    /// constructor receives no message.
    /// </summary>
    public class UpgradeScriptNotFoundException : Exception
    {
        private readonly string _upgradeScriptFile;

        public UpgradeScriptNotFoundException(string upgradeScriptFile)
        {
            _upgradeScriptFile = upgradeScriptFile;
        }

        public override string Message
        {
            get { return "Could not find script file " + _upgradeScriptFile; }
        }
    }
}
