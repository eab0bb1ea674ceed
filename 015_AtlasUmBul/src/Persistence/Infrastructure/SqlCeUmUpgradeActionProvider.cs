using ValleVex.Database.Upgrading;

namespace Atlas.Um.Bul.Persistence.Infrastructure
{
    /// <summary>
    /// No version of the team server's database needs an action beside its script.
    /// </summary>
    public class SqlCeUmUpgradeActionProvider : UpgradeActionProviderBase
    {
        protected override UpgradeActionList UpgradeActions
        {
            get { return new UpgradeActionList(); }
        }
    }
}
