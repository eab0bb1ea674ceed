/*
 * Holds settings for box size, box weight exponent and influence radius, plus plate thickness and
 * the four plate distances. It is marked [Serializable] for runtime serialization, and the
 * constructor sets every stored value.
 */
using System;

namespace Garvobex.Um.Core.Mwd
{
    [Serializable]
    public class MwdMappingSetting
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
        /// Derived, not stored: with the defaults the height is 0.5 + 3.5 = 4.0 and the width is
        /// 4.0 + 4.0 = 8.0.
        /// </summary>
        public double TunnelHeight => PlateDistanceBottom + PlateDistanceTop;
        public double TunnelWidth => PlateDistanceLeft + PlateDistanceRight;

        public MwdMappingSetting()
        {
            BoxWeightExponent = 1.0;
            PreferredBoxSize = 0.25;
            MaxInfluenceRadius = 2;
            PlateThickness = 1.0;
            PlateDistanceBottom = 0.5;
            PlateDistanceLeft = 4.0;
            PlateDistanceRight = 4.0;
            PlateDistanceTop = 3.5;
        }
    }
}
