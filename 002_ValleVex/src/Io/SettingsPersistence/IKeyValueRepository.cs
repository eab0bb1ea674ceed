/*
 * Declares getting, setting and deleting string values by key, plus a settings contract that
 * exposes a FilePath.
 */
using ValleVex.ManagerUtils;

namespace ValleVex.Io.SettingsPersistence
{
    public interface IKeyValueRepository
    {
        string Get(string key);
        void Set(string key, string value);
        void Delete(string key);
    }

    public interface IKeyValueRepositorySettings 
    {
        string FilePath { get; }
    }
}
