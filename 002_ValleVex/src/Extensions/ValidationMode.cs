/*
 * Enumerates the validation choices Force and FrameworkDefault.
 */
namespace ValleVex.Extensions
{
    public enum ValidationMode
    {
        Force,
        FrameworkDefault
    }
}
