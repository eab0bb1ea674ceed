using System.Diagnostics;

namespace ValleVex.Utils.StaticWrappers
{
    /// <summary>
    /// Mockable process wrapper
    /// </summary>
	public class Process : IProcess, System.IDisposable
    {
        #region Fields

        /// <summary>
        /// Owned by this wrapper: Dispose disposes it, including processes passed to CreateFrom.
        /// </summary>
        private readonly System.Diagnostics.Process _innerProcess;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of a class
        /// </summary>
	    private Process(System.Diagnostics.Process process)
        {
            // Private, so code outside this class wraps existing processes only through
            // CreateFrom.
            _innerProcess = process;
        
        }

        /// <summary>
        /// .ctor just delegates to main .ctor
        /// </summary>
        public Process() : this(new System.Diagnostics.Process())
        {
            
        }

        #endregion

        #region Methods

        /// <summary>
        /// Disposes the resources of the inner process
        /// </summary>
        public void Dispose()
        {
            _innerProcess.Dispose();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Information about the process
        /// </summary>
        public ProcessStartInfo StartInfo
        {
            get
            {
                return _innerProcess.StartInfo;
            }
            // Assign before Start; the inner process reads StartInfo when it starts.
            set
            {
                _innerProcess.StartInfo = value;
            }
        }
        
        /// <summary>
        /// Start the process
        /// </summary>
        /// <returns>true if started, false otherwise</returns>
        public bool Start()
        {
            return _innerProcess.Start();
        }

        /// <summary>
        /// Returns the main module from the inner process
        /// </summary>
        public ProcessModule MainModule
        {
            get
            {
                // Needs an associated process, either started here or passed to CreateFrom.
                return _innerProcess.MainModule;
            }
        }

        /// <summary>
        /// Creates a new IProcess wrapper from Process
        /// </summary>
        /// <param name="process">The Process to start from</param>
        /// <returns>A new IProcess instance</returns>
	    public static IProcess CreateFrom(System.Diagnostics.Process process)
        {
            // The returned wrapper takes ownership: disposing it disposes the given process.
            return new Process(process);
        }
        #endregion
    }
}
