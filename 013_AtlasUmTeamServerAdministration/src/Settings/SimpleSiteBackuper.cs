/*
 * Exports each given site to a .sitx file in one folder and continues past failures. Any exception
 * for a site goes to the error reporter and the loop moves on. The destination is kept in a field
 * for the duration of DoBackup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Atlas.Um.Bul.ImportExport.Sites.Sitx_trunk;
using Atlas.Um.Bul.Entities;
using Atlas.Um.TeamServerService.Backup;

namespace Atlas.Um.TeamServerAdministration.Settings
{
  public class SimpleSiteBackuper : ISimpleSiteBackuper
  {
    private readonly ISiteSitxExporter _siteExporter;
    private readonly IErrorReporter _errorReporter;
    private string _exportDestination;

    public SimpleSiteBackuper(ISiteSitxExporter siteExporter, IErrorReporter errorReporter)
    {
      _siteExporter = siteExporter;
      _errorReporter = errorReporter;
    }

    public void DoBackup(string exportDestination, IEnumerable<Site> sitesToBackup)
    {
      _exportDestination = exportDestination;
      foreach (Site site in sitesToBackup)
      {
        TryExportSite(site);
      }
    }

    private void TryExportSite(Site site)
    {
      // This starts as the bare site name, so the error report still has a name if building the
      // path throws.
      string fileName = site.Name;

      try
      {
        fileName = GetFileName(site);
        _siteExporter.Export(site.Id, fileName);
      }
      catch
      {
        _errorReporter.AddCannotExportSite(fileName);
      }
    }

    private string GetFileName(Site site)
    {
      // Example: a site "North" whose id ends in a1b2, exported to C:\Backup, gives
      // C:\Backup\North_a1b2.sitx.
      string fileName = Path.Combine(_exportDestination, site.Name + "_" + GetShortSiteId(site.Id) + ".sitx");
      return fileName;
    }

    private string GetShortSiteId(Guid id)
    {
      var s = id.ToString();
      // These are the last four hex digits of the default Guid format, which keep same-named sites
      // apart unless their endings match.
      return s.Substring(s.Length - 4);
    }
  }
}
