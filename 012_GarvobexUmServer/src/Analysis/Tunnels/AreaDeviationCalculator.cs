/*
 * Compares a planned contour polygon with a measured profile polygon. Overbreak is the profile
 * minus the plan, and underbreak is the plan minus the profile.
 */
using ValleVex;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public static class AreaDeviationCalculator
    {
        public static AreaDeviation Calculate(Maybe<Polygon> plannedPolygon, Maybe<Polygon> profilePolygon)
        {
            // If the profile is missing, this returns an empty deviation with zero areas without
            // looking at the plan.
            return profilePolygon.Fold(polygon => Calculate(plannedPolygon, polygon), () => AreaDeviation.Nothing);
        }

        private static AreaDeviation Calculate(Maybe<Polygon> plannedContour, Polygon profilePolygon)
        {
            // A missing plan also gives the empty deviation.
            return plannedContour.Fold(contour =>
            {
                var overbreak = PolygonSetOperations.ComputeDifference(profilePolygon, contour);
                var underbreak = PolygonSetOperations.ComputeDifference(contour, profilePolygon);

                return new AreaDeviation(overbreak, underbreak);
            }, () => AreaDeviation.Nothing);
        }
    }
}
