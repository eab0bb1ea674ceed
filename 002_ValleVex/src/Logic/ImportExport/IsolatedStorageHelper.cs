/*
 * Tells whether an isolated store holds a file with exactly the given name.
 */
using System.IO.IsolatedStorage;

namespace ValleVex.Logic.ImportExport
{
    public class IsolatedStorageHelper
    {
        public static bool Exists(IsolatedStorageFile store, string fileName)
        {
            // GetFileNames treats the name as a search pattern, so wildcards can return several
            // names; only a literal match counts.
            var names = store.GetFileNames(fileName);

            foreach (var name in names)
            {
                if (name == fileName)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
