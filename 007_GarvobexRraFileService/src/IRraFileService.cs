/*
 * Collects, for each given rig serial, files under a root folder written after a cutoff date.
 */
using Garvobex.Um.Core;
using System;
using System.Collections.Generic;

namespace Garvobex.RraFileService
{
    public interface IRraFileService
    {
        IEnumerable<RigFile> GetFilesFrom(DateTime creationDate, string RRAFolder, IEnumerable<string> rigSerials, IEnumerable<string> fileExtensions);
    }
}
