using System;

namespace ValleVex.Wpf.Validation.BusinessRules
{
    /// <summary>
    /// Accepts a host name, an IP address or an absolute URI.
    /// </summary>
    public class UriValidationRule : BusinessRule
    {
        protected override string ValidateValue(object value)
        {
            var text = value as string;
            if (!string.IsNullOrWhiteSpace(text) &&
                (Uri.CheckHostName(text) != UriHostNameType.Unknown || Uri.IsWellFormedUriString(text, UriKind.Absolute)))
            {
                return null;
            }

            return "Enter a valid server name, address or URI.";
        }
    }
}
