/*
 * Returns the file path of the assembly that contains this class.
 */
using System.Reflection;

namespace Atlas.Um.TeamServerService
{
    public class AssemblyWrapper : IAssemblyWrapper
    {
        public string GetExecutingAssemblyLocation()
        {
            return Assembly.GetExecutingAssembly().Location;
        }
    }
}
