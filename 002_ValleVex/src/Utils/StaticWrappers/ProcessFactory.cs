/*
 * Each call wraps a new, unstarted System.Diagnostics.Process.
 */
namespace ValleVex.Utils.StaticWrappers
{
    public class ProcessFactory : IProcessFactory
    {
        public IProcess Create()
        {
            return new Process();
        }
    }
}
