/*
 * Maps Site for NHibernate: the Guid id is generated by the GuidComb scheme, and Name is a plain
 * column.
 */
using Atlas.Um.Bul.Entities;
using FluentNHibernate.Mapping;

namespace Atlas.Um.Bul.Persistence.Mappings
{
    public class SiteMap : ClassMap<Site>
    {
        public SiteMap()
        {
            Id(x => x.Id).GeneratedBy.GuidComb();
            Map(x => x.Name);
        }
    }
}
