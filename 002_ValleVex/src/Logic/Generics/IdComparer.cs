/*
 * Treats items as equal when their Id values compare equal with ==, and hashes by Id to match; a
 * null item throws.
 */
using System.Collections.Generic;

namespace ValleVex.Logic.Generics
{
    public class IdComparer<T> : IEqualityComparer<T>
        where T : IIdentifiable
    {
        public bool Equals(T x, T y)
        {
            return x.Id == y.Id;
        }

        public int GetHashCode(T obj)
        {
            return obj.Id.GetHashCode();
        }
    }
}
