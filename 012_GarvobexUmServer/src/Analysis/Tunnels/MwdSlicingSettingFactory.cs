/*
 * Builds MwdSlicingSetting objects from the provider's stored defaults, optionally overlaid with
 * per-tunnel values and a slice-front rectangle. Each Create overload reads the defaults once and
 * copies the fields it needs. Plate thickness always comes from the defaults, while influence
 * radius, weight exponent and box size come from the tunnel settings when those are given. When a
 * rectangle is given, the four plate distances are derived from it, padded by the influence
 * radius; otherwise they are copied from the defaults.
 */
using ValleVex.Mathematics.Geometry.Primitives;
using Garvobex.Um.Core.Mwd;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class MwdSlicingSettingFactory : IMwdSlicingSettingFactory
    {
        private readonly ISettingsProvider _settingsProvider;

        public MwdSlicingSettingFactory(ISettingsProvider settingsProvider)
        {
            _settingsProvider = settingsProvider;
        }

        public MwdSlicingSetting CreateDefault()
        {
            return _settingsProvider.MwdSlicingSettings;
        }

        /// <summary>
        /// Only the plate distances depend on the rectangle; every numeric setting comes from the
        /// defaults.
        /// </summary>
        public MwdSlicingSetting Create(Rectangle sliceFrontDimensions)
        {
            var defaultSettings = CreateDefault();
            return Create(sliceFrontDimensions, defaultSettings.MaxInfluenceRadius, defaultSettings.BoxWeightExponent,
                defaultSettings.PlateThickness, defaultSettings.PreferredBoxSize);
        }

        /// <summary>
        /// Tunnel values replace radius, exponent and box size, but plate thickness still comes
        /// from the defaults.
        /// </summary>
        public MwdSlicingSetting Create(Rectangle sliceFrontDimensions, TunnelMwdSlicingSettings tunnelSettings)
        {
            var defaultSettings = CreateDefault();
            return Create(sliceFrontDimensions, tunnelSettings.MaxInfluenceRadius, tunnelSettings.BoxWeightExponent,
                defaultSettings.PlateThickness, tunnelSettings.PreferredBoxSize);
        }

        /// <summary>
        /// With no rectangle, the plate distances are copied unchanged from the defaults instead of
        /// being derived.
        /// </summary>
        public MwdSlicingSetting Create(TunnelMwdSlicingSettings tunnelSettings)
        {
            var defaultSettings = CreateDefault();
            return new MwdSlicingSetting
            {
                PlateDistanceBottom = defaultSettings.PlateDistanceBottom,
                PlateDistanceLeft = defaultSettings.PlateDistanceLeft,
                PlateDistanceRight = defaultSettings.PlateDistanceRight,
                PlateDistanceTop = defaultSettings.PlateDistanceTop,
                BoxWeightExponent = tunnelSettings.BoxWeightExponent,
                MaxInfluenceRadius = tunnelSettings.MaxInfluenceRadius,
                PlateThickness = defaultSettings.PlateThickness,
                PreferredBoxSize = tunnelSettings.PreferredBoxSize
            };
        }

        private static MwdSlicingSetting Create(Rectangle sliceFrontDimensions, double maxInfluenceRadius,
            double boxWeightExponent, double plateThickness, double preferredBoxSize)
        {
            // Location.Y feeds PlateDistanceBottom and Location.Y plus Height feeds
            // PlateDistanceTop. For example, Location (-5,-3), width 10, height 6 and radius 2
            // give left 7, bottom 5, right 7 and top 5.
            var tunnelTopLeftCoordinate = sliceFrontDimensions.Location;
            var tunnelBottomRightCoordinate = sliceFrontDimensions.Location + new Vector2D(sliceFrontDimensions.Width, sliceFrontDimensions.Height);
            // The influence radius pads every side, so samples just outside the rectangle can
            // still reach the plate.
            var offset = maxInfluenceRadius;
            return new MwdSlicingSetting
            {
                BoxWeightExponent = boxWeightExponent,
                MaxInfluenceRadius = maxInfluenceRadius,
                PlateThickness = plateThickness,
                PreferredBoxSize = preferredBoxSize,
                PlateDistanceBottom = offset - tunnelTopLeftCoordinate.Y,
                PlateDistanceLeft = offset - tunnelTopLeftCoordinate.X,
                PlateDistanceRight = tunnelBottomRightCoordinate.X + offset,
                PlateDistanceTop = tunnelBottomRightCoordinate.Y + offset,
            };
        }
    }
}
