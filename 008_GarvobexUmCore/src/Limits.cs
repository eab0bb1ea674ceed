/*
 * Bounds for double values: a Limit holds a comparison predicate. MinLimit and MaxLimit can only
 * be created through their Inclusive and Exclusive factories because their constructors are
 * private.
 */
using System;

namespace Garvobex.Um.Core
{
    public abstract class Limit
    {
        private readonly Func<double, bool> _contains;

        public bool Contains(double value)
        {
            return _contains(value);
        }

        protected Limit(Func<double, bool> contains)
        {
            _contains = contains;
        }
    }

    public class MinLimit : Limit
    {
        public static MinLimit Inclusive(double limit)
        {
            // Inclusive(5) contains 5 and 6 but not 4.9, while Exclusive(5) rejects 5 itself.
            return new MinLimit(x => 
                x >= limit);
        }

        public static MinLimit Exclusive(double limit)
        {
            return new MinLimit(x => 
                x > limit);
        }

        private MinLimit(Func<double, bool> contains) : base(contains) { }
    }

    public class MaxLimit : Limit
    {
        public static MaxLimit Inclusive(double limit)
        {
            // Inclusive(5) contains 5, while Exclusive(5) contains 4.9 but not 5. NaN fails every
            // comparison, so no limit contains it.
            return new MaxLimit(x => 
                x <= limit);
        }

        public static MaxLimit Exclusive(double limit)
        {
            return new MaxLimit(x =>
                x < limit);
        }

        private MaxLimit(Func<double, bool> contains) : base(contains) { }
    }
}
