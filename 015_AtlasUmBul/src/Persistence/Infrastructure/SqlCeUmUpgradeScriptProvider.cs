using ValleVex.Database.Upgrading;

namespace Atlas.Um.Bul.Persistence.Infrastructure
{
    /// <summary>
    /// The team server's database scripts, embedded from the Scripts folder.
    /// </summary>
    public class SqlCeUmUpgradeScriptProvider : UpgradeScriptProviderBase
    {
        public SqlCeUmUpgradeScriptProvider(IUpgradeScriptFactory upgradeScriptFactory)
            : base(upgradeScriptFactory)
        {
        }

        protected override UpgradeScriptList UpgradeScripts
        {
            get { return new UpgradeScriptList { { 1, "V1_CreateSiteAndTunnel.sql" } }; }
        }
    }
}
