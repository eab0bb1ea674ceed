/*
 * Builds and shows the manager shell's main window from injected collaborators. The shorter
 * constructor creates a new CommonLicenseHandler on the same logger, while the longer one takes
 * one from the caller. Run creates the window and wraps it in a ManagerShell stored in
 * ShellSingleton.Instance. Only then does it initialize and show the window, so the window and any
 * code reading the singleton share that one shell.
 */
using ValleVex.Licensing;
using ValleVex.Logging;
using ValleVex.ManagerShell.Gui;
using ValleVex.ManagerShell.Interfaces;

namespace ValleVex.ManagerShell
{
    public class ManagerShellProgram : IManagerShellProgram
    {
        private readonly IApplicationOperator _applicationOperator;
        private readonly IApplicationInitializer _applicationInitializer;
        private readonly IApplicationMenuBuilder _applicationMenuBuilder;
        /// <summary>
        /// Protected rather than private, so subclasses can read the settings passed at
        /// construction.
        /// </summary>
        protected readonly IApplicationShellSettings _applicationSettings;
        private readonly ILogger _logger;
        private readonly CommonLicenseHandler _commonLicenseHandler;

        public ManagerShellProgram(IApplicationOperator applicationOperator, IApplicationInitializer applicationInitializer, IApplicationMenuBuilder applicationMenuBuilder, IApplicationShellSettings applicationSettings, ILogger logger) : this(applicationOperator, applicationInitializer, applicationMenuBuilder, applicationSettings, logger, new CommonLicenseHandler(logger))
        {
        }

        public ManagerShellProgram(IApplicationOperator applicationOperator, IApplicationInitializer applicationInitializer, IApplicationMenuBuilder applicationMenuBuilder, IApplicationShellSettings applicationSettings, ILogger logger, CommonLicenseHandler commonLicenseHandler)
        {
            _applicationOperator = applicationOperator;
            _applicationInitializer = applicationInitializer;
            _applicationMenuBuilder = applicationMenuBuilder;
            _applicationSettings = applicationSettings;
            _logger = logger;
            _commonLicenseHandler = commonLicenseHandler;
        }

        public void Run()
        {
            var mainWindow = new MainWindow(_logger, _commonLicenseHandler);
            // Assigned before Initialize so the window receives the same shell object that the
            // explorer view later reads through ShellSingleton for drag and drop.
            ShellSingleton.Instance = new Interfaces.ManagerShell(mainWindow);
            mainWindow.Initialize(ShellSingleton.Instance, _applicationInitializer, _applicationMenuBuilder, _applicationOperator, _applicationSettings);
            mainWindow.Show();
        }
    }
}
