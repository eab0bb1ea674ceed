/*
 * A 3D point with read-only X, Y and Z, printed with invariant culture so decimals always use a
 * dot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Garvobex.Um.Core;

namespace Garvobex.Um.Server {

    public class GeoSystemCoordinate : ValueObject {
        public GeoSystemCoordinate(double x, double y, double z) {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        /// <summary>
        /// Rounds each axis to six decimals, so 1.0000004 and 1.0000001 both yield 1.0; X, Y and Z
        /// themselves keep full precision.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents() {
            yield return Math.Round(X, 6);
            yield return Math.Round(Y, 6);
            yield return Math.Round(Z, 6);
        }

        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", X, Y, Z);
        }
    }
}
