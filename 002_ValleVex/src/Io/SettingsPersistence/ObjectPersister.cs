/*
 * Loads and saves one T at FolderPath combined with FileName through an XML file serializer; both
 * properties must be set before the first call, since Path.Combine throws on null.
 */
using System.IO;
using ValleVex.Io.Serialization;

namespace ValleVex.Io.SettingsPersistence
{
    public class ObjectPersister<T> : IObjectPersister<T> where T : IPersistedObject<T>, new()
    {
        private readonly IXmlFileSerializer<T> _xmlFileSerializer;

        public ObjectPersister(IXmlFileSerializer<T> xmlFileSerializer)
        {
            _xmlFileSerializer = xmlFileSerializer;
        }

        public string FileName { get; set; }
        public string FolderPath { get; set; }

        private string GetPath()
        {
            return Path.Combine(FolderPath, FileName);
        }

        public T LoadFromFile()
        {
            // A default is built from a fresh T's CreateDefaultSettings on every load, even when
            // the file exists, and is passed to Read as the fallback.
            return _xmlFileSerializer.Read(GetPath(), new T().CreateDefaultSettings());
        }

        public void SaveToFile(T settings)
        {
            _xmlFileSerializer.Write(GetPath(), settings);
        }
    }
}
