/*
 * Holds a closed ring of geo coordinates whose equality ignores both the starting vertex and the
 * direction of travel. EqualsCore casts the other object and hands it to IsEquivalentTo, which
 * rejects rings of different length. It then tries a cyclic match against the other ring as stored
 * and, failing that, reversed. AreEquivalent anchors on this ring's first coordinate and walks
 * both lists in step.
 */
using System.Collections.Generic;
using System.Linq;
using Garvobex.Um.Core;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoleOutlines
{
    public class DrilledHoleOutline : ValueObject
    {
        public DrilledHoleOutline(IEnumerable<GeoSystemCoordinate> coordinates)
        {
            Coordinates = coordinates;
        }

        public IEnumerable<GeoSystemCoordinate> Coordinates { get; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            return Coordinates;
        }

        protected override bool EqualsCore(ValueObject valueObject)
        {
            return IsEquivalentTo((DrilledHoleOutline)valueObject);
        }

        private bool IsEquivalentTo(DrilledHoleOutline other)
        {
            var otherCoordinates = other.Coordinates.ToList();
            if (Coordinates.Count() != otherCoordinates.Count)
            {
                return false;
            }

            // Example: this ring [A,B,C] against [C,B,A]; forward, A sits at index 2, then B meets
            // C and fails; the reversed list [A,B,C] matches from index 0.
            return AreEquivalent(otherCoordinates) || AreEquivalent(other.Coordinates.Reverse().ToList());
        }

        private bool AreEquivalent(List<GeoSystemCoordinate> otherCoordinates)
        {
            var coordinates = Coordinates.ToList();

            var firstCoordinate = coordinates.First();
            var startIndex = otherCoordinates.FindIndex(x => firstCoordinate == x);
            if (startIndex == -1)
            {
                return false;
            }

            var coordinatesCount = coordinates.Count;
            var j = startIndex;
            for (var i = 0; i < coordinatesCount; i++)
            {
                if (coordinates[i] != otherCoordinates[j])
                {
                    return false;
                }

                // Wraps around the other list; with three coordinates and startIndex 2, j visits
                // 2, 0, 1.
                j = (j + 1) % coordinatesCount;
            }

            return true;
        }
    }
}
