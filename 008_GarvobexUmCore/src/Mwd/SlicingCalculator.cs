/*
 * Builds one plate across the tunnel at a given section and fills it from the drill holes that
 * reach it. The tunnel pose at the section supplies the plate normal and an origin, and a frame
 * for the plate is derived from the global Z axis. The plate is placed to span the configured
 * left, right, bottom and top distances, and each influencing hole is both applied to the plate
 * and recorded in the result.
 */
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.ExtensionMethods;
using ValleVex.Mathematics.Geometry.Primitives;
using System.Collections.Generic;

namespace Garvobex.Um.Core.Mwd
{
    public class SlicingCalculator
    {
        private readonly TunnelDefinition _tunnelDefinition;

        public MwdSlicingSetting Settings { get; set; }

        public SlicingCalculator(TunnelDefinition tunnelDefinition, MwdSlicingSetting settings)
        {

            _tunnelDefinition = tunnelDefinition;
            Settings = settings;
        }

        public SlicingCalculationResult Calculate(IEnumerable<MwdParameterHole> holes, double section)
        {
            var (directionVector, position) = _tunnelDefinition.GetPose(section);

            var normalVector = directionVector.ToAcPoint();
            AcPoint lengthDirectionVector, baseVector, lengthwiseDirectionStartPoint;

            // The length direction is Z × normal, horizontal and across the tunnel, and the base
            // direction is normal × length. For example, a normal along X gives length along Y and
            // base along Z, while a normal parallel to Z makes the first cross product zero.
            var tempVector = AcPoint.UnitVectorZ;
            tempVector = tempVector.CrossProduct(normalVector);
            lengthDirectionVector = tempVector.Normalize();
            tempVector = normalVector.CrossProduct(lengthDirectionVector);
            baseVector = tempVector.Normalize();
            
            // Moves from the pose to the middle of the plate's back edge: PlateDistanceLeft along
            // -length, then (Top − Bottom)/2 along base, so the edge runs from pose − Bottom to
            // pose + Top. Likewise Left 8 and Right 12 give a width of 20 running from −8 to +12.
            lengthwiseDirectionStartPoint = position.ToAcPoint() - lengthDirectionVector.NormalizeToLength(Settings.PlateDistanceLeft) + baseVector.NormalizeToLength(Settings.TunnelHeight / 2d - Settings.PlateDistanceBottom);

            // Settings convert implicitly to a new PlateSetting that copies their current values.
            var plate = new Plate(Settings.TunnelWidth, Settings.TunnelHeight, normalVector.ToPoint3D(), lengthwiseDirectionStartPoint.ToPoint3D(), lengthDirectionVector.ToPoint3D(), Settings);
            var result = new SlicingCalculationResult();
            foreach (var hole in holes)
            {
                // Only holes that pass the plate's screen are filled in and recorded with the
                // section.
                if (plate.CanBeInfluencedByHole(hole.HoleLineInGeoSystem))
                {
                    plate.FillBoxesWithValues(hole);
                    result.InfluencingHolePositions.Add(new InfluencingMwdHole(hole.HoleId, hole.HoleLineInGeoSystem, section));
                }
            }

            result.Plate = plate;

            return result;
        }
    }
}
