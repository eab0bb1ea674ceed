/*
 * Enumerates case sensitivity as On or Off.
 */
namespace ValleVex.Utils
{
    public enum CaseSensitivity
    {
        On,
        Off
    }
}
