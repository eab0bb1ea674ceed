/*
 * A named tunnel keyed by a Guid that points to the one Site it belongs to.
 */
using System;

namespace Atlas.Um.Bul.Entities
{
    public class Tunnel
    {
        public virtual Guid Id { get; set; }
        public virtual string Name { get; set; }
        public virtual Site Site { get; set; }
    }
}
