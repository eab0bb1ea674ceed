/*
 * Creates a new TempFile runner on each call; all runners share the factory's file gateway and
 * hold no other state.
 */
namespace ValleVex.Io.TempFile
{
    public class TempFileFactory : ITempFileFactory
    {
        private readonly IFileGateway _fileGateway;

        public TempFileFactory(IFileGateway fileGateway)
        {
            _fileGateway = fileGateway;
        }

        public TempFile Create()
        {
            return new TempFile(_fileGateway);
        }
    }
}
