/*
 * Named group of breakline alignments; a name for which IsNullOrEmpty holds is stored as Nothing,
 * so a missing name and a blank name look the same.
 */
using System.Collections.Generic;
using ValleVex;

namespace Garvobex.LandXml
{
    public class LandXmlLinesModel
    {
        public LandXmlLinesModel(string name, IEnumerable<BreaklineAlignment> breaklineAlignments)
            : this(name.IsNullOrEmpty() ? Maybe<string>.Nothing : Maybe<string>.Just(name), breaklineAlignments)
        { }

        public LandXmlLinesModel(Maybe<string> name, IEnumerable<BreaklineAlignment> breaklineAlignments)
        {
            Name = name;
            Lines = breaklineAlignments;
        }

        public Maybe<string> Name { get; }
        public IEnumerable<BreaklineAlignment> Lines { get; }
    }
}
