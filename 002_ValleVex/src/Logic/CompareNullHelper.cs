using System.Collections;

namespace ValleVex.Logic
{
    public static class CompareNullHelper
    {
        /// <summary>
        /// Null sorts before any value and equals null; two values are compared with their
        /// IComparable.
        /// </summary>
        public static int Compare(object x, object y)
        {
            if (x == null)
            {
                return y == null ? 0 : -1;
            }

            if (y == null)
            {
                return 1;
            }

            return Comparer.Default.Compare(x, y);
        }
    }
}
