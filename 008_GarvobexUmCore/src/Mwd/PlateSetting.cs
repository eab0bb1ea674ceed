/*
 * Plate-level copy of slicing or mapping parameters. Two implicit conversions each build a fresh
 * instance by copying the same eight values from MwdMappingSetting or MwdSlicingSetting, so either
 * setting object can be passed wherever a PlateSetting is expected.
 */
namespace Garvobex.Um.Core.Mwd
{
    public class PlateSetting
    {

        public double PreferredBoxSize { get; set; }
        public double PlateThickness { get; set; }
        public double MaxInfluenceRadius { get; set; }
        public double BoxWeightExponent { get; set; }

        public double PlateDistanceTop { get; set; }
        public double PlateDistanceBottom { get; set; }
        public double PlateDistanceRight { get; set; }
        public double PlateDistanceLeft { get; set; }

        /// <summary>
        /// Total extent across the pose in each direction; for example, top 6 and bottom 4 give a
        /// height of 10.
        /// </summary>
        public double TunnelHeight => PlateDistanceTop + PlateDistanceBottom;

        public double TunnelWidth => PlateDistanceLeft + PlateDistanceRight;


        public static implicit operator PlateSetting(MwdMappingSetting mappingSetting)
        {
            return new PlateSetting
            {
                PreferredBoxSize = mappingSetting.PreferredBoxSize,
                PlateThickness = mappingSetting.PlateThickness,
                MaxInfluenceRadius = mappingSetting.MaxInfluenceRadius,
                BoxWeightExponent = mappingSetting.BoxWeightExponent,
                PlateDistanceBottom = mappingSetting.PlateDistanceBottom,
                PlateDistanceTop = mappingSetting.PlateDistanceTop,
                PlateDistanceRight = mappingSetting.PlateDistanceRight,
                PlateDistanceLeft = mappingSetting.PlateDistanceLeft
            };
        }

        /// <summary>
        /// Each conversion creates a new object, so later edits to the source setting don't reach a
        /// plate already built from it; SlicingCalculator uses this conversion when it passes its
        /// MwdSlicingSetting to the Plate constructor.
        /// </summary>
        public static implicit operator PlateSetting(MwdSlicingSetting slicingSetting)
        {
            return new PlateSetting
            {
                PreferredBoxSize = slicingSetting.PreferredBoxSize,
                PlateThickness = slicingSetting.PlateThickness,
                MaxInfluenceRadius = slicingSetting.MaxInfluenceRadius,
                BoxWeightExponent = slicingSetting.BoxWeightExponent,
                PlateDistanceBottom = slicingSetting.PlateDistanceBottom,
                PlateDistanceTop = slicingSetting.PlateDistanceTop,
                PlateDistanceRight = slicingSetting.PlateDistanceRight,
                PlateDistanceLeft = slicingSetting.PlateDistanceLeft
            };
        }
    }
}
