/*
 * Three-state mode flag; Unspecified (-1) lies outside the Manual/Automatic 0–1 pair.
 */
namespace ValleVex.Iredes.Entities
{
    public enum AutoMode
    {
        Unspecified = -1,
        Manual = 0,
        Automatic = 1,
    }
}
