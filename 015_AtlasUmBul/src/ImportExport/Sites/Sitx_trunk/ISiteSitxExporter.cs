using System;

namespace Atlas.Um.Bul.ImportExport.Sites.Sitx_trunk
{
    public interface ISiteSitxExporter
    {
        /// <summary>
        /// Writes the site and its tunnels to fileName; throws when it cannot.
        /// </summary>
        void Export(Guid siteId, string fileName);
    }
}
