/*
 * Base for documents read by Parser.Parse, which fills Comments with every XML comment in the
 * stream.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Core.Iredes
{
    public class IredesDocument
    {
        public List<string> Comments { get; set; }
    }
}
