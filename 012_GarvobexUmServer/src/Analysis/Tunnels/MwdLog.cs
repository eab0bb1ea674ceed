/*
 * An abstract base for MWD logs that makes each subclass supply a rig family id.
 */
using System;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public abstract class MwdLog : Entity
    {
        protected abstract Guid RigFamilyId { get; set; }
    }
}
