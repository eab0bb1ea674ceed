/*
 * Read-only, indexable sequence of points for one breakline, backed by the list passed in without
 * copying, so later changes to that list show through Count, the indexer and enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    public class Breakline : IReadOnlyList<AcPoint>
    {
        private readonly List<AcPoint> _breakline;

        public Breakline(List<AcPoint> breakline)
        {
            _breakline = breakline;
        }

        public IEnumerator<AcPoint> GetEnumerator()
        {
            return _breakline.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count => _breakline.Count;

        public AcPoint this[int index] => _breakline[index];
    }
}
