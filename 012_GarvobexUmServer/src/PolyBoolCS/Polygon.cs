/*
 * Polygon held as a list of point-list regions plus an inverted flag. A debugger proxy shows the
 * regions as an array.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace PolyBoolCS
{
    [DebuggerTypeProxy(typeof(PolygonDebugProxy))]
    public class Polygon
    {
        public List<PointList> regions;
        public bool inverted;

        public override string ToString()
        {
            // regions must be set before this is called, or reading Count throws.
            return string.Format("Regions={0}, Inverted={1}", regions.Count, inverted);
        }

        public sealed class PolygonDebugProxy
        {
            private readonly ICollection<PointList> list;

            public PolygonDebugProxy(Polygon target)
            {
                list = target.regions;
            }

            /// <summary>
            /// RootHidden makes the debugger list each region directly rather than under a Regions
            /// node.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public PointList[] Regions
            {
                get
                {
                    var regions = new PointList[list.Count];
                    // Copies into a new array, so the debugger shows a snapshot of the list.
                    list.CopyTo(regions, 0);
                    return regions;
                }
            }
        }
    }
}
