/*
 * Validates an XML file against a schema, given the schema path, the namespace and the file path.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public interface ISchemaValidator
    {
        SchemaValidationResult ValidateSchema(string schemaPath, string namespaceUri, string filePath);
    }
}
