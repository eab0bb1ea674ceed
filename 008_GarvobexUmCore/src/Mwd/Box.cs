/*
 * Accumulates a weighted average of values for a cell described by a position and four corner
 * points, and tracks whether any value has been added.
 */
using ValleVex.Logic;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core.Mwd
{
    public class Box
    {
        private double _valueSum;
        private double _weightSum;

        public bool HasAtLeastOneValue { get; private set; }

        public Point3D Position { get; set; }
        public Point3D BackLeftCorner { get; set; }
        public Point3D FrontLeftCorner { get; set; }
        public Point3D BackRightCorner { get; set; }
        public Point3D FrontRightCorner { get; set; }

        public Box()
        {
            HasAtLeastOneValue = false;
        }

        /// <summary>
        /// Keeps running sums of value × weight and of weight. For example, AddValue(2, 1) then
        /// AddValue(5, 3) gives (2 + 15) / 4 = 4.25. A zero weight still sets HasAtLeastOneValue.
        /// </summary>
        public void AddValue(double value, double weight)
        {
            _valueSum += value * weight;
            _weightSum += weight;
            HasAtLeastOneValue = true;
        }

        /// <summary>
        /// Returns 0 instead of dividing by zero when the weight sum is zero.
        /// </summary>
        public double WeightedValue => _weightSum == 0 ? 0 : _valueSum / _weightSum;

        public override string ToString()
        {
            return $"Weighted value: {WeightedValue.ToStringInvariant()}, Position: {Position}";
        }
    }
}
