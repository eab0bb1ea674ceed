/*
 * Wraps a sequence of error messages in its own enumerable type.
 */
using System.Collections;
using System.Collections.Generic;

namespace Garvobex.Um.Core
{
    public class ValidationErrors : IEnumerable<string>
    {
        private readonly IEnumerable<string> _errors;

        public ValidationErrors(IEnumerable<string> errors)
        {
            // The sequence is stored as given, not copied, so a lazy source is evaluated again on
            // each enumeration.
            _errors = errors;
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _errors.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator forwards to the generic one.
            return GetEnumerator();
        }
    }
}
