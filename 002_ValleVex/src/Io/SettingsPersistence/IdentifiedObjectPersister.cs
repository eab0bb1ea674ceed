/*
 * Keeps one XML file per id under FolderPath through an XML file serializer. Each load builds a
 * default from a fresh T's CreateDefaultSettings, lets a subclass adjust it in
 * PrepareDefaultSettings, and passes it to Read as the fallback.
 */
using System.IO;
using ValleVex.Io.Serialization;

namespace ValleVex.Io.SettingsPersistence
{
    public class IdentifiedObjectPersister<T> where T : IPersistedObject<T>, new()
    {
        private readonly IXmlFileSerializer<T> _xmlFileSerializer;

        public IdentifiedObjectPersister(IXmlFileSerializer<T> xmlFileSerializer)
        {
            _xmlFileSerializer = xmlFileSerializer;
        }

        public string FolderPath { get; set; }

        private string GetPath(string id)
        {
            // FolderPath must be set first, since Path.Combine throws on null. Example: "cfg" with
            // id "main" gives "cfg\main.xml" on Windows.
            return Path.Combine(FolderPath, id + ".xml");
        }

        public T LoadFromFile(string id)
        {
            T defaultSettings = new T().CreateDefaultSettings();
            PrepareDefaultSettings(defaultSettings);
            return _xmlFileSerializer.Read(GetPath(id), defaultSettings);
        }

        protected virtual void PrepareDefaultSettings(T defaultSettings)
        {
        }

        public void SaveToFile(string id, T settings)
        {
            _xmlFileSerializer.Write(GetPath(id), settings);
        }
    }
}
