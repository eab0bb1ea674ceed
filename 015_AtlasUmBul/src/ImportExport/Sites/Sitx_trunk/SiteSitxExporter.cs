using System;
using System.Linq;
using System.Xml.Linq;
using Atlas.Um.Bul.Entities;
using Atlas.Um.Bul.Persistence.Infrastructure;
using NHibernate.Linq;

namespace Atlas.Um.Bul.ImportExport.Sites.Sitx_trunk
{
    /// <summary>
    /// A .sitx file is an XML document: &lt;Site Id Name&gt; holding a &lt;Tunnel Id Name&gt; for each
    /// of its tunnels, read through SessionFactorySingleton.Factory.
    /// </summary>
    public class SiteSitxExporter : ISiteSitxExporter
    {
        public void Export(Guid siteId, string fileName)
        {
            using (var session = SessionFactorySingleton.Factory.OpenSession())
            {
                var site = session.Get<Site>(siteId);
                var tunnels = session.Query<Tunnel>().Where(t => t.Site.Id == siteId).OrderBy(t => t.Name).ToList();

                new XDocument(
                    new XElement("Site",
                        new XAttribute("Id", site.Id),
                        new XAttribute("Name", site.Name),
                        tunnels.Select(t => new XElement("Tunnel", new XAttribute("Id", t.Id), new XAttribute("Name", t.Name)))))
                    .Save(fileName);
            }
        }
    }
}
