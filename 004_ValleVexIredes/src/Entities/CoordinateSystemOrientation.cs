/*
 * Two-valued handedness flag; LeftHanded is zero, so it is the default value.
 */
namespace ValleVex.Iredes.Entities
{
    public enum CoordinateSystemOrientation
    {
        LeftHanded = 0,
        RightHanded = 1
    }
}
