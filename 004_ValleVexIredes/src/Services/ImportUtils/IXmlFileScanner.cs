/*
 * Checks whether the XML file at a path has the given root name.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
	public interface IXmlFileScanner
    {
        bool HasRootNodeName(string rootName, string path);
    }
}
