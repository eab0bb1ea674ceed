/*
 * Declares checking whether a directory exists, returning a bool.
 */
namespace ValleVex.Utils
{
	public interface IDirectoryValidator 
	{
		bool DirectoryExists(string directory);
	}
}
