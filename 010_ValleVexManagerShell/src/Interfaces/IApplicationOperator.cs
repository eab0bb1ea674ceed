/*
 * Application hooks for the splash control, the about box and shutdown.
 */
using System.Windows.Controls;

namespace ValleVex.ManagerShell.Interfaces
{
    public interface IApplicationOperator
    {
        Control SplashControl { get; }

        void OnApplicationShutDown();

        void CreateSplash();
        void ShowSplash();
        void HideSplash();

        void ShowAbout();
    }
}
