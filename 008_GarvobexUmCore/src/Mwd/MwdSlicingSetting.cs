/*
 * Slicing parameters with defaults; SlicingCalculator sizes and positions each plate from them,
 * and PlateSetting's implicit conversion copies them.
 */
using System;

namespace Garvobex.Um.Core.Mwd
{
    [Serializable]
    public class MwdSlicingSetting
    {
        public double PreferredBoxSize { get; set; }
        public double BoxWeightExponent { get; set; }
        public double MaxInfluenceRadius { get; set; }
        public double PlateThickness { get; set; }

        public double PlateDistanceBottom { get; set; }
        public double PlateDistanceLeft { get; set; }
        public double PlateDistanceRight { get; set; }
        public double PlateDistanceTop { get; set; }
        /// <summary>
        /// Distances are measured from the tunnel pose, so each size is the sum of two of them;
        /// with the defaults both sizes are 20, which gives 80 boxes of 0.25 per side.
        /// </summary>
        public double TunnelHeight => PlateDistanceBottom + PlateDistanceTop;
        public double TunnelWidth => PlateDistanceLeft + PlateDistanceRight;

        public MwdSlicingSetting()
        {
            BoxWeightExponent = 1.0;
            PreferredBoxSize = 0.25;
            MaxInfluenceRadius = 2;
            PlateThickness = 1.0;
            PlateDistanceBottom = 10.0; 
            PlateDistanceTop = 10.0;
            PlateDistanceRight = 10.0; 
            PlateDistanceLeft = 10.0;
        }
    }
}
