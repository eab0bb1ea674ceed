/*
 * Holds a site's coordinate frame as a value object made of a forward axis, a vertical axis and an
 * orientation, so that two frames with equal parts compare equal. From turns a core coordinate
 * system into this form by copying the X, Y and Z of each AcPoint axis into a CoordinateSystemAxis
 * and keeping the orientation as it is.
 */
using ValleVex.AcMath;
using Garvobex.Um.Core;
using Garvobex.Um.Core.CoordinateSystem;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Sites
{
    public class CoordinateSystem : ValueObject
    {
        /// <summary>
        /// Leaves both axes null and the orientation at its default value.
        /// </summary>
        protected CoordinateSystem()
        {
        }

        public static CoordinateSystem From(Core.CoordinateSystem.CoordinateSystem cs)
        {
            CoordinateSystemAxis ToAxis(AcPoint p) => new CoordinateSystemAxis(p.X, p.Y, p.Z);
            return new CoordinateSystem(ToAxis(cs.ForwardAxis), ToAxis(cs.VerticalAxis), cs.Orientation);
        }

        public CoordinateSystem(CoordinateSystemAxis forwardAxis, CoordinateSystemAxis verticalAxis, CoordinateSystemOrientation orientation)
        {
            ForwardAxis = forwardAxis;
            VerticalAxis = verticalAxis;
            Orientation = orientation;
        }

        public virtual CoordinateSystemAxis ForwardAxis { get; private set; }
        public virtual CoordinateSystemAxis VerticalAxis { get; private set; }

        public CoordinateSystemOrientation Orientation { get; private set; }

        /// <summary>
        /// Equality compares the forward axis, then the vertical axis, then the orientation; each
        /// axis compares by its own X, Y and Z.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return ForwardAxis;
            yield return VerticalAxis;
            yield return Orientation;
        }
    }
}
