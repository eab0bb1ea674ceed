using System.IO;

namespace ValleVex.Wpf.Validation.BusinessRules
{
    /// <summary>
    /// Accepts a fully qualified path without invalid characters; the path need not exist.
    /// </summary>
    public class PathValidationRule : BusinessRule
    {
        protected override string ValidateValue(object value)
        {
            var text = value as string;
            if (!string.IsNullOrWhiteSpace(text) &&
                text.IndexOfAny(Path.GetInvalidPathChars()) < 0 &&
                Path.IsPathFullyQualified(text))
            {
                return null;
            }

            return "Enter a full folder path.";
        }
    }
}
