/*
 * Intersection point with one float position along A and one along B; Empty is the all-default
 * value.
 */
namespace PolyBoolCS
{
    public struct Intersection
    {
        public static readonly Intersection Empty;

        public Point pt;
        public float alongA;
        public float alongB;
    }
}
