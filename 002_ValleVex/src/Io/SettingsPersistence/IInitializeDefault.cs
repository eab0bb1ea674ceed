/*
 * Declares creation of a default T; covariance lets it stand in as a producer of a base type.
 */
namespace ValleVex.Io.SettingsPersistence
{
    public interface IInitializeDefault<out T>
    {
        T CreateDefaultInstance();
    }
}
