/*
 * Pairs a target schema version with the ordered SQL statements that reach it. Both values are
 * fixed when the object is constructed.
 */
using System;
using System.Collections.Generic;
using ValleVex.Extensions;

namespace ValleVex.Database.Upgrading
{
    public class UpgradeScript
    {
        private readonly int _version;
        private readonly IEnumerable<string> _script;

        public UpgradeScript(int version, IEnumerable<string> script)
        { 
            _version = version;
            _script = script;
        }

        public int Version
        {
            get { return _version; }
        }

        public IEnumerable<string> Script
        {
            get { return _script; }
        }
    }
}
