/*
 * Holds an immutable three-component axis vector whose equality is taken from X, Y and Z as given,
 * with no rounding, unlike the bolt report types.
 */
using Garvobex.Um.Core;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Sites
{
    public class CoordinateSystemAxis : ValueObject
    {
        public CoordinateSystemAxis(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return X;
            yield return Y;
            yield return Z;
        }
    }
}
