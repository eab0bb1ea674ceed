/*
 * Validates an XML file against an XSD by reading every node through a validating XmlReader.
 * Warnings and errors reported through the callback are collected as messages, and only errors
 * clear IsValid. Schema-loading problems (XmlSchemaException) and malformed XML (XmlException) are
 * caught and become one message each with IsValid false, so callers get a result object instead of
 * an exception.
 */
using System.Xml;
using System.Xml.Schema;
using ValleVex.Iredes.Properties;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public class SchemaValidator : ISchemaValidator
    {
        public SchemaValidationResult ValidateSchema(string schemaPath, string namespaceUri, string filePath)
        {
            var result = new SchemaValidationResult();
            // The result starts valid and becomes invalid only when an error is reported or one of
            // the caught exceptions occurs.
            result.IsValid = true;

            try
            {
                ValidateAgainstSchemaWithoutErrorHandling(schemaPath, namespaceUri, filePath, result);
            }
            catch (XmlSchemaException xmlSchemaException)
            {
                // Schema exceptions include the source URI, because the failure may lie in the
                // schema file rather than the document.
                var errorMessage = Resources.ERROR_IN_SCHEMA.ToUpper() + ": " + xmlSchemaException.Message + "\r\n" +
                                   Resources.URI + ": " +
                                   xmlSchemaException.SourceUri + "\r\n" + Resources.LINE + ": " +
                                   xmlSchemaException.LineNumber;
                // Messages already added by the handler before the exception stay in the result
                // alongside this one.
                result.AddErrorMessage(errorMessage);
                result.IsValid = false;
            }
            catch (XmlException xmlException)
            {
                var errorMessage = Resources.ERROR.ToUpper() + ": " + xmlException.Message + "\r\n" + Resources.LINE + ": " +
                                   xmlException.LineNumber;
                result.AddErrorMessage(errorMessage);
                result.IsValid = false;
            }
            return result;
        }

        private void ValidateAgainstSchemaWithoutErrorHandling(string schemaPath, string namespaceName, string filePath, SchemaValidationResult result)
        {
            var xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.Schemas.Add(namespaceName, schemaPath);
            xmlReaderSettings.ValidationType = ValidationType.Schema;
            // The handler closes over result, so messages accumulate across the whole read.
            // Because a handler is attached, validation errors are reported here instead of being
            // thrown.
            xmlReaderSettings.ValidationEventHandler += delegate(object sender, ValidationEventArgs e)
            {
                // Warnings are recorded but leave IsValid unchanged.
                if (e.Severity == XmlSeverityType.Warning)
                {
                    result.AddErrorMessage(Resources.WARNING.ToUpper() + ": " + e.Message + "\r\n" + Resources.LINE + ": " +
                        e.Exception.LineNumber);
                }
                else if (e.Severity == XmlSeverityType.Error)
                {
                    result.IsValid = false;
                    result.AddErrorMessage(Resources.ERROR.ToUpper() + ": " + e.Message + "\r\n" + Resources.LINE + ": " +
                        e.Exception.LineNumber);
                }
            };

            using (var xmlReader = XmlReader.Create(filePath, xmlReaderSettings))
            {
                // The loop body is empty on purpose, because reading to the end is what makes the
                // reader validate every node.
                while (xmlReader.Read())
                {
                }
            }
        }
    }
}
