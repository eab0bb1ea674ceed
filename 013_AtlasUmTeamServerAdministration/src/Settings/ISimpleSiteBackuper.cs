/*
 * Contract that backs up the given sites to an export destination path.
 */
using System.Collections.Generic;
using Atlas.Um.Bul.Entities;

namespace Atlas.Um.TeamServerAdministration.Settings
{
    public interface ISimpleSiteBackuper
    {
        void DoBackup(string exportDestination, IEnumerable<Site> sitesToBackup);
    }
}
