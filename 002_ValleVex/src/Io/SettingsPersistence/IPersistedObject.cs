/*
 * Declares CreateDefaultSettings, a covariant producer of a default T.
 */
namespace ValleVex.Io.SettingsPersistence
{
    public interface IPersistedObject<out T>
    {
        T CreateDefaultSettings();
    }
}
