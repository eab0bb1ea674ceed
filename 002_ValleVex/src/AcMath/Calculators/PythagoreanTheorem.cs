/*
 * Solves a right triangle for its hypotenuse or for a missing leg.
 */
using System;

namespace ValleVex.AcMath.Calculators
{
    public static class PythagoreanTheorem
    {
        public static double GetHypotenuse(double cathetus1, double cathetus2)
        {
            return Math.Sqrt(Math.Pow(cathetus1, 2) + Math.Pow(cathetus2, 2));
        }

        public static double GetCathetus(double hypotenuse, double cathetus)
        {
            // If cathetus is longer than hypotenuse, the difference is negative and Math.Sqrt
            // returns NaN.
            return Math.Sqrt(Math.Pow(hypotenuse, 2) - Math.Pow(cathetus, 2));
        }
    }
}
