/*
 * Declares path helpers for the directory part, the file name with or without extension, and
 * combining segments.
 */
namespace ValleVex.Utils.StaticWrappers
{
	public interface IPathService
	{
        string GetDirectoryPath(string path);
        string GetFileNameWithoutExtension(string path);
        string Combine(params string[] paths);
        string GetFileName(string path);
    }
}
