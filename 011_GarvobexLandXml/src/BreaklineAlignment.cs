/*
 * Named, read-only group of breaklines backed by the list given to the constructor, which is kept
 * without copying.
 */
using System.Collections;
using System.Collections.Generic;
using ValleVex;

namespace Garvobex.LandXml
{
    public class BreaklineAlignment : IReadOnlyCollection<Breakline>
    {
        public Maybe<string> Name { get; }
        private readonly List<Breakline> _breaklines;

        /// <summary>
        /// Null or empty strings become Nothing, so Name holds a value only for a non-empty name.
        /// </summary>
        public BreaklineAlignment(string name, List<Breakline> breaklines) : this(name.IsNullOrEmpty() ? Maybe<string>.Nothing : Maybe<string>.Just(name), breaklines)
        {
        }

        public BreaklineAlignment(Maybe<string> name, List<Breakline> breaklines)
        {
            _breaklines = breaklines;
            Name = name;
        }

        public IEnumerator<Breakline> GetEnumerator()
        {
            return _breaklines.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count => _breaklines.Count;

        public Breakline this[int index] => _breaklines[index];

        /// <summary>
        /// A new alignment with no name and no breaklines.
        /// </summary>
        public static BreaklineAlignment Empty()
        {
            return new BreaklineAlignment(Maybe<string>.Nothing, new List<Breakline>());
        }
    }
}
