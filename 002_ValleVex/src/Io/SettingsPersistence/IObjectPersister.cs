/*
 * Declares loading a T from a file and saving a T back to it.
 */
namespace ValleVex.Io.SettingsPersistence
{
    public interface IObjectPersister<T> 
    {
        T LoadFromFile();
        void SaveToFile(T settings);
    }
}
