using System.Diagnostics;

namespace Atlas.Um.TeamServerService
{
    public class RuntimeEnvironment : IRuntimeEnvironment
    {
        /// <summary>
        /// Developer mode is a run under a debugger.
        /// </summary>
        public bool IsDeveloperMode()
        {
            return Debugger.IsAttached;
        }
    }
}
