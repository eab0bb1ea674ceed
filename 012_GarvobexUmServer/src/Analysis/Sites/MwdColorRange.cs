/*
 * Stores one value range together with the color used to draw it, splitting the AcColor into
 * separate red, green and blue integer properties.
 */
using ValleVex;
using ValleVex.ManagerUtils;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garvobex.Um.Server.Analysis.Sites
{
    public class MwdColorRange : Entity
    {
        /// <summary>
        /// Defaults to a 0 to 0 range drawn in black (0, 0, 0).
        /// </summary>
        protected MwdColorRange() : this(new Range(0.0, 0.0), new AcColor(0, 0, 0))
        {
        }

        public MwdColorRange(Range range, AcColor color)
        {
            Range = range;
            ColorRed = color.Red;
            ColorGreen = color.Green;
            ColorBlue = color.Blue;
        }

        public virtual Range Range { get; private set; }

        public int ColorRed { get; private set; }

        public int ColorGreen { get; private set; }

        public int ColorBlue { get; private set; }
    }
}
