/*
 * Runs caller code inside a TempFilesContainer that is disposed when the code returns or throws.
 * One overload gives the action a single temp path with the chosen extension, plus the file
 * gateway, in a context object. The other hands over the container so the action can request paths
 * itself.
 */
using System;

namespace ValleVex.Io.TempFile
{
    public class TempFile
    {
        private readonly IFileGateway _fileGateway;

        public TempFile(IFileGateway fileGateway)
        {
            _fileGateway = fileGateway;
        }

        public void Run(string extension, Action<ITempFileContext> action)
        {
            using (var tempFilesContainer = new TempFilesContainer(_fileGateway))
            {
                var tempFilePath = tempFilesContainer.GetTempFilePath(extension);
                // The path belongs to a container that is disposed right after the action, so the
                // context must not be kept beyond it.
                action.Invoke(new TempFileContext(_fileGateway, tempFilePath));
            }
        }

        public void Run(Action<ITempFilesContainer> action)
        {
            using (var tempFilesContainer = new TempFilesContainer(_fileGateway))
            {
                action.Invoke(tempFilesContainer);
            }
        }
    }

    internal class TempFileContext : ITempFileContext
    {
        public TempFileContext(IFileGateway fileGateway, string tempFilePath)
        {
            FileGateway = fileGateway;
            TempFilePath = tempFilePath;
        }

        public string TempFilePath { get; }
        public IFileGateway FileGateway { get; }
    }
}
