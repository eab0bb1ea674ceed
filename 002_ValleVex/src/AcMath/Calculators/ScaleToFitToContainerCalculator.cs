using System;

namespace ValleVex.AcMath.Calculators
{
    public class ScaleToFitToContainerCalculator
    {
        /// <summary>
        /// The smaller ratio keeps both axes inside the container. Example: object 200x100 in
        /// container 100x100 gives min(0.5, 1) = 0.5.
        /// </summary>
        public double GetScalesFor(AcPoint objectSize, AcPoint containerSize)
        {
            // Calculate scales in x and y-axis and take the smallest one
            var scaleXaxis = containerSize.X/objectSize.X;
            var scaleYaxis = containerSize.Y/objectSize.Y;

            return Math.Min(scaleXaxis, scaleYaxis);
        }
    }
}
