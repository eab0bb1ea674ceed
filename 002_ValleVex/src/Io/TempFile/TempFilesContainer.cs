/*
 * Hands out temporary file paths from a file gateway and records each one, so that disposal,
 * whether explicit or from the finalizer, asks the gateway to delete them all; once disposed,
 * requesting a path throws.
 */
namespace ValleVex.Io.TempFile
{
    using System;
    using System.Collections.Generic;

    public class TempFilesContainer : ITempFilesContainer, IDisposable
    {
        private readonly IFileGateway _fileGateway;
        /// <summary>
        /// Every path handed out is kept here until disposal.
        /// </summary>
        private readonly List<string> _temporaryFiles = new List<string>();
        private bool _isDisposed;

        public TempFilesContainer(IFileGateway fileGateway)
        {
            _fileGateway = fileGateway;
        }

        public string GetTempFilePath(string extension)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException("TempFilesContainer");
            }

            var result = _fileGateway.GetTempFilePath(extension);

            _temporaryFiles.Add(result);

            return result;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Set before deleting so any later GetTempFilePath call throws.
            _isDisposed = true;

            foreach (var temporaryFile in _temporaryFiles)
            {
                // TryDelete's result is ignored.
                _fileGateway.TryDelete(temporaryFile);
            }
        }

        ~TempFilesContainer()
        {
            // Runs the same deletion pass when Dispose was never called.
            Dispose(false);
        }
    }
}
