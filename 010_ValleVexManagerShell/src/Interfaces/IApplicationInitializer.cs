/*
 * Two start-up steps run on a worker thread, during and after the splash screen.
 */
namespace ValleVex.ManagerShell.Interfaces
{
    public interface IApplicationInitializer
    {
        bool InitializeWhileSplashScreenOnWorkerThread();
        void InitializeAfterSplashScreenOnWorkerThread();
    }
}
