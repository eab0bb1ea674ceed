/*
 * Gives typed, read-only access to the strings of the embedded resource
 * Atlas.Um.Bul.Properties.Resources through one ResourceManager made on first use. Each property
 * looks up its key again on every read, so a change of CurrentUICulture, as LanguageInitializer
 * makes at start, shows in the next read without any reset here.
 */
using System.Resources;

namespace Atlas.Um.Bul.Properties
{
    /// <summary>
    /// The texts of Resources.resx, each named by its key, in the current UI culture.
    /// </summary>
    public class Resources
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            // The base name must match the embedded resource's full name; if it does not, the
            // first lookup throws MissingManifestResourceException.
            get { return _resourceManager ??= new ResourceManager("Atlas.Um.Bul.Properties.Resources", typeof(Resources).Assembly); }
        }

        public static string CANCELING_BACKUP
        {
            // GetString falls back from the UI culture to the neutral resources, and it returns
            // null when no culture has the key.
            get { return ResourceManager.GetString("CANCELING_BACKUP"); }
        }

        public static string CANNOT_BACKUP_SITE
        {
            get { return ResourceManager.GetString("CANNOT_BACKUP_SITE"); }
        }

        public static string CANNOT_CREATE_BACKUP_FOLDER
        {
            get { return ResourceManager.GetString("CANNOT_CREATE_BACKUP_FOLDER"); }
        }

        public static string CANNOT_DELETE_BACKUP_FOLDER
        {
            get { return ResourceManager.GetString("CANNOT_DELETE_BACKUP_FOLDER"); }
        }

        public static string NO
        {
            get { return ResourceManager.GetString("NO"); }
        }

        public static string SETTINGS_HAS_BEEN_CHANGED
        {
            get { return ResourceManager.GetString("SETTINGS_HAS_BEEN_CHANGED"); }
        }

        public static string SETTINGS_HAS_BEEN_CHANGED_RESTART_SERVICE_MSG
        {
            get { return ResourceManager.GetString("SETTINGS_HAS_BEEN_CHANGED_RESTART_SERVICE_MSG"); }
        }

        public static string YES
        {
            get { return ResourceManager.GetString("YES"); }
        }
    }
}
