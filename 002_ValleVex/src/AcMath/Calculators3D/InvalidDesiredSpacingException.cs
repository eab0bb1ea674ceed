/*
 * Raised when a desired point spacing is near zero; the message includes the rejected value.
 */
using System;

namespace ValleVex.AcMath.Calculators3D
{
    public class InvalidDesiredSpacingException : Exception
    {
        public InvalidDesiredSpacingException(double desiredSpacing)
            : base("The desired spacing can not be " + desiredSpacing + ".")
        {
        }
    }
}
