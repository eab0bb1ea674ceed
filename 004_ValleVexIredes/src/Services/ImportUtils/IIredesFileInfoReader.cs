/*
 * Returns a whole IredesFileInfo for a path, not only a version.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
	public interface IIredesFileInfoReader
	{
		IredesFileInfo GetIRedesVersion(string filePath);
	}
}
