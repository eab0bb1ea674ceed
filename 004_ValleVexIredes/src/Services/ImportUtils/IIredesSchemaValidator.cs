/*
 * Validates one file by path; the implementation picks the schema.
 */
using System.Xml.Schema;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public interface IIredesSchemaValidator
    {
        SchemaValidationResult ValidateFile(string filePath);
    }
}
