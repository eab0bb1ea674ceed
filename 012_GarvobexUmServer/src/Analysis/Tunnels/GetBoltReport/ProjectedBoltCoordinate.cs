/*
 * A point in the unrolled bolt view, made of a section position and an X offset. Equality rounds
 * both values to six decimals; for example, sections 1.0000001 and 1.0 compare equal.
 */
using Garvobex.Um.Core;
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetBoltReport
{
    public class ProjectedBoltCoordinate : ValueObject
    {
        public ProjectedBoltCoordinate(double section, double x)
        {
            Section = section;
            X = x;
        }

        public double Section { get; }
        public double X { get; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Math.Round(Section, 6);
            yield return Math.Round(X, 6);
        }
    }
}
