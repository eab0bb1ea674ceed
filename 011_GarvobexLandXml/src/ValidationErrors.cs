/*
 * Wraps a sequence of error messages so it can be enumerated directly; the sequence is kept as
 * given, so a lazy one is evaluated again on each enumeration.
 */
using System.Collections;
using System.Collections.Generic;

namespace Garvobex.LandXml
{
    public class ValidationErrors : IEnumerable<string>
    {
        private readonly IEnumerable<string> _errors;

        public ValidationErrors(IEnumerable<string> errors)
        {
            _errors = errors;
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _errors.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
