/*
 * Holds whether a schema check passed, plus its error messages. It starts invalid, so a validator
 * must set IsValid to true explicitly.
 */
using System.Collections.Generic;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public class SchemaValidationResult
    {
        private readonly List<string> _errorMessages = new List<string>();
        public SchemaValidationResult()
        {
            IsValid = false;
        }

        public bool IsValid { get; set; }

        /// <summary>
        /// Returns the live list, so messages added through it also count.
        /// </summary>
        public List<string> ErrorMessages => _errorMessages;

        public void AddErrorMessage(string msg)
        {
            _errorMessages.Add(msg);
        }
    }
}
