/*
 * Reads the IREDES version and namespace from an XML file's root element with a forward-only
 * XmlReader, falling back to version 1.0.
 */
using System.Xml;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public class IredesFileInfoReader : IIredesFileInfoReader
    {
        public IredesFileInfo GetIRedesVersion(string filePath)
        {
            var fileInfo = new IredesFileInfo();
            fileInfo.FilePath = filePath;

            using (var reader = XmlReader.Create(filePath))
            {
                bool first = true;
                while (reader.Read())
                {
                    // Only the first element is examined. Its namespace is taken before
                    // MoveToAttribute moves the reader onto the attribute.
                    if (first && reader.IsStartElement())
                    {
                        fileInfo.NameSpace = reader.NamespaceURI;

                        //Stop on first element and check for the IRVersion property.
                        first = false;
                        // Without an IRVersion attribute, the loop keeps reading to the end but
                        // ignores every later element, leaving the default version 1.0.
                        if (reader.MoveToAttribute("IRVersion"))
                        {
                            string irVersion = reader.Value;
                            fileInfo.IredesVersion = GetIredesVersionFromString(irVersion);
                            break;
                        }
                    }
                }
            }

            return fileInfo;
        }

        private IredesVersionEnum GetIredesVersionFromString(string iredesVersionString)
        {
            // The match is exact and case-sensitive: "V 1.2AC" and "V 1.2" map to their versions,
            // and anything else, including a missing space, falls back to 1.0.
            switch (iredesVersionString)
            {
                case "V 1.2AC":
                    return IredesVersionEnum._1_2AC;
                case "V 1.2":
                    return IredesVersionEnum._1_2;
                default:
                    //DPC Uses version 1.0
                    //V 1.0 uses version 1.0
                    return IredesVersionEnum._1_0;
            }


        }
    }
}
