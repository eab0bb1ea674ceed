/*
 * Surface model holding a surface and its breakline alignments; the name is optional, and the line
 * sequence is kept by reference exactly as passed.
 */
using System.Collections.Generic;
using ValleVex;

namespace Garvobex.LandXml
{
    public class LandXmlSurfaceModel
    {
        public LandXmlSurfaceModel(Maybe<string> name, Surface surface, IEnumerable<BreaklineAlignment> breaklineAlignments)
        {
            Name = name;
            Lines = breaklineAlignments;
            Surface = surface;
        }

        public Maybe<string> Name { get; }
        public Surface Surface { get; }
        public IEnumerable<BreaklineAlignment> Lines { get; }
    }
}
