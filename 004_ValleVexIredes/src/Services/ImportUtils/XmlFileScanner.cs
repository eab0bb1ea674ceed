/*
 * Checks whether an XML file's root element name equals a given name exactly, reading only up to
 * the first content node. Any read error yields false.
 */
using System.Xml;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public class XmlFileScanner : IXmlFileScanner
    {
        public bool HasRootNodeName(string rootName, string path)
        {
            // XmlResolver is set to null below so that external resources such as DTDs are not
            // fetched while scanning.
            var reader = new XmlTextReader(path);
            reader.XmlResolver = null;
            try
            {
                reader.MoveToContent();
                return rootName == reader.Name;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Closing in finally releases the file handle on both the success path and the
                // failure path.
                reader.Close();
            }
        }
    }
}
