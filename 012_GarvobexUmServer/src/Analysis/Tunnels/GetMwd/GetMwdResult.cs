/*
 * Holds the MWD values produced by slicing a tunnel's section range.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetMwd
{
    public class GetMwdResult
    {
        public GetMwdResult(IEnumerable<MwdValue> values)
        {
            Values = values;
        }

        public IEnumerable<MwdValue> Values { get; }
    }
}
