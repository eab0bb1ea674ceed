/*
 * A numeric section value: two are equal when they match to three decimals, they sort by the raw
 * value, and each converts to double implicitly.
 */
using System;
using System.Collections.Generic;

using Garvobex.Um.Core;

namespace Garvobex.Um.Server
{
    public class SectionNumber : ValueObject, IComparable<SectionNumber>
    {
        public SectionNumber(double value)
        {
            Value = value;
        }

        public double Value { get; private set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Math.Round(Value, 3);
        }
        
        public static implicit operator double(SectionNumber sectionNumber) => sectionNumber.Value;
        
        /// <summary>
        /// Ordering uses the unrounded value, so 1.0001 and 1.0002 compare equal but still sort in
        /// that order.
        /// </summary>
        public int CompareTo(SectionNumber other) => Value.CompareTo(other.Value);

    }
}
