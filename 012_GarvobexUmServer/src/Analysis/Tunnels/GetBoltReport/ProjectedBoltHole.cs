/*
 * A projected bolt: a start coordinate, a second coordinate one unit along the bolt, its angle
 * from the Y axis, and its true length.
 */
using Garvobex.Um.Core;
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetBoltReport
{
    public class ProjectedBoltHole : ValueObject
    {
        public ProjectedBoltHole(ProjectedBoltCoordinate startPoint, ProjectedBoltCoordinate endPoint, double angleDeviation, double length)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            AngleDeviation = angleDeviation;
            Length = length;
        }

        public ProjectedBoltCoordinate StartPoint { get; }
        public ProjectedBoltCoordinate EndPoint { get; }
        public double AngleDeviation { get; }
        public double Length { get; }

        /// <summary>
        /// The coordinates compare through their own six-decimal rounding; the angle and length are
        /// rounded to six decimals here, so tiny floating-point differences do not make two bolts
        /// unequal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return StartPoint;
            yield return EndPoint;
            yield return Math.Round(AngleDeviation, 6);
            yield return Math.Round(Length, 6);
        }
    }
}
