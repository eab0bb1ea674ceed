/*
 * A line segment value object made of two reference-system coordinates.
 */
using System.Collections.Generic;
using Garvobex.Um.Core;

namespace Garvobex.Um.Server
{
    public class ReferenceSystemLine : ValueObject
    {
        public ReferenceSystemLine(ReferenceSystemCoordinate startPoint, ReferenceSystemCoordinate endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public ReferenceSystemCoordinate StartPoint { get; }
        public ReferenceSystemCoordinate EndPoint { get; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            // The endpoints are compared in order, so a line and its reversed copy are not equal.
            // Each endpoint is compared with its own six-decimal rounding.
            yield return StartPoint;
            yield return EndPoint;
        }
    }
}
