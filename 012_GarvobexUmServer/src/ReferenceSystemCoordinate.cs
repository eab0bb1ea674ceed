/*
 * A 3D point whose equality compares each axis rounded to six decimals; its values can only be set
 * through the constructor.
 */
using System;
using System.Collections.Generic;

using Garvobex.Um.Core;

namespace Garvobex.Um.Server
{
    public class ReferenceSystemCoordinate : ValueObject
    {
        public ReferenceSystemCoordinate(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            // For example, 1.0000001 and 1.0000004 both round to 1.0 and compare equal, but
            // 1.0000004 and 1.0000006 round to 1.0 and 1.000001 and do not.
            yield return Math.Round(X, 6);
            yield return Math.Round(Y, 6);
            yield return Math.Round(Z, 6);
        }
    }
}
