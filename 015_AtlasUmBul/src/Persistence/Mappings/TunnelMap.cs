using Atlas.Um.Bul.Entities;
using FluentNHibernate.Mapping;

namespace Atlas.Um.Bul.Persistence.Mappings
{
    public class TunnelMap : ClassMap<Tunnel>
    {
        public TunnelMap()
        {
            Id(x => x.Id).GeneratedBy.GuidComb();
            Map(x => x.Name);
            // The column is SiteId, by the foreign-key convention.
            References(x => x.Site);
        }
    }
}
