using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace ValleVex.ManagerShell.Interfaces
{
    /// <summary>
    /// Application-wide shell settings.
    /// </summary>
    public interface IApplicationShellSettings
    {
        /// <summary>
        /// Icon will be displayed in MessageBoxes.
        /// </summary>

        BitmapImage ApplicationIcon { get;}

        /// <summary>
        /// Title shown before initialization ends.
        /// </summary>
        string MainFrameTitleBeforeInitialization { get; }

        /// <summary>
        /// Custom title to be added to this apllication MainFrame title.
        /// </summary>

        string MainFrameTitle { get; }


        /// <summary>
        /// Top-level objects of the browser tree.
        /// </summary>
        IEnumerable<ITreeObject> RootNodes { get; }

        bool UseStatusList { get; }

        string VersionNumberAndSuffix { get; }

        string ApplicationLongName { get; }

        string VersionNumber { get; }

        string VersionSuffix { get; }

        string VersionDate { get; }

        string ProductNumber { get; }

        /// <summary>
        /// Whether the application uses its own error handling.
        /// </summary>
        bool UseCustomErrorHandling { get; }
    }
}
