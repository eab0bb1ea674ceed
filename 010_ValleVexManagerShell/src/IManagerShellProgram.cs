/*
 * Program contract with a single Run method.
 */
namespace ValleVex.ManagerShell
{
    public interface IManagerShellProgram
    {
        void Run();
    }
}
