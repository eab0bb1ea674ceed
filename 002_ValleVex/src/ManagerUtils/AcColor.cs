/*
 * Immutable RGB colour compared by value: two colours are equal, and hash alike, exactly when Red,
 * Green and Blue all match.
 */
using System;

namespace ValleVex.ManagerUtils
{
    /// <summary>
    /// An RGB colour with 0-255 channels.
    /// </summary>
    public readonly struct AcColor : IEquatable<AcColor>
    {
        /// <summary>
        /// Channels are stored as given, with no clamping to the 0-255 range.
        /// </summary>
        public AcColor(int red, int green, int blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public int Red { get; }

        public int Green { get; }

        public int Blue { get; }

        public bool Equals(AcColor other) => Red == other.Red && Green == other.Green && Blue == other.Blue;

        public override bool Equals(object obj) => obj is AcColor other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Red, Green, Blue);

        /// <summary>
        /// Formats as, for example, "RGB(255, 0, 0)" for red 255 and green and blue 0.
        /// </summary>
        public override string ToString() => $"RGB({Red}, {Green}, {Blue})";
    }
}
