/*
 * Computes a value on the first read and reuses it until Invalidate clears it. The next read then
 * calls the compute function again.
 */
using System;
using ValleVex;

namespace Garvobex.Um.Server
{
    public class CachedValue<T>
    {
        private readonly Func<T> _computeValue;
        private Maybe<T> _value = Maybe<T>.Nothing;

        public CachedValue(Func<T> computeValue)
        {
            _computeValue = computeValue;
        }

        public void Invalidate()
        {
            _value = Maybe<T>.Nothing;
        }

        public T Value
        {
            get
            {
                // Fold returns the stored value, or runs _computeValue if there is none; the
                // result is stored back on every read.
                var currentValue = _value.Fold(x => x, _computeValue);

                _value = Maybe<T>.Just(currentValue);
                return currentValue;
            }
        }
    }
}
