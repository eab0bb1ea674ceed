/*
 * Keeps string values as elements of one XML file whose path comes from the settings. Every call
 * reloads the file, and every change is saved at once. An unreadable file is logged and replaced
 * by an empty Root document, which is saved over the same path.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using ValleVex.Logging;

namespace ValleVex.Io.SettingsPersistence
{
    public class KeyValueRepository<TRepositorySettings> : IKeyValueRepository
        where TRepositorySettings : IKeyValueRepositorySettings
    {
        private readonly IKeyValueRepositorySettings _settings;
        private readonly IFileGateway _fileGateway;
        private readonly ILogger _logger;
        /// <summary>
        /// Replaced at the start of every public method, so edits made to the file between calls
        /// are picked up.
        /// </summary>
        private XDocument _document;

        public KeyValueRepository(TRepositorySettings settings, IFileGateway fileGateway, ILogger logger)
        {
            _settings = settings;
            _fileGateway = fileGateway;
            _logger = logger;
        }

        public string Get(string key)
        {
            LoadDocument();
            return GetKeyElement(key)?.Value;
        }

        public void Set(string key, string value)
        {
            LoadDocument();
            UpdateKeyElement(key, value);
            // The save's bool result is ignored, so a failed write leaves the change only in
            // memory until the next reload discards it.
            TrySaveDocument();
        }

        public void Delete(string key)
        {
            LoadDocument();
            GetKeyElement(key)?.Remove();
            TrySaveDocument();
        }

        private void TrySaveDocument()
        {
            _fileGateway.TrySaveXDocument(_document, _settings.FilePath);
        }

        private void UpdateKeyElement(string key, string value)
        {
            var element = GetKeyElement(key);

            // The key becomes the element name, so it must be a valid XML name; "my key" makes the
            // XElement constructor throw.
            if (element == null)
            {
                element = new XElement(key);
                _document.Root.Add(element);
            }

            // XElement.SetValue throws on null, so a null value is stored as empty content instead
            // of removing the key.
            if (value == null)
            {
                value = "";
            }

            element.SetValue(value);
        }

        /// <summary>
        /// Searches every descendant of the root, ignoring case, and returns the first match in
        /// document order. So "Theme" and "theme" name the same key, and a nested element can
        /// match, although new keys are added only as direct children of the root.
        /// </summary>
        private XElement GetKeyElement(string key)
        {
            return _document
                .Root
                .Descendants()
                .FirstOrDefault(n => string.Compare(n.Name.LocalName.ToString(), key, StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        private void LoadDocument()
        {
            try
            {
                _document = _fileGateway.ReadXDocument(_settings.FilePath);
            }
            catch(Exception e)
            {
                _logger.Error(_settings.FilePath + " could not be read. Using default settings.", e);

                CreateDefaultDocument();
                TrySaveDocument();
            }
        }

        private void CreateDefaultDocument()
        {
            _document = new XDocument();
            _document.Add(new XElement("Root"));
        }
    }
}
