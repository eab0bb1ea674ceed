using System.Globalization;
using System.Windows.Controls;

namespace ValleVex.Wpf.Validation.XamlRules
{
    /// <summary>
    /// Binding rule for typed numbers: accepts text that reads as a double, with a comma or a point
    /// as separator, and empty text only with AllowEmptyString.
    /// </summary>
    public class DoubleValidationRule : ValidationRule
    {
        public bool AllowEmptyString { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var text = value as string;
            if (string.IsNullOrWhiteSpace(text))
            {
                return AllowEmptyString ? ValidationResult.ValidResult : new ValidationResult(false, "A value is required.");
            }

            var decimalSeparator = cultureInfo.NumberFormat.NumberDecimalSeparator;
            text = text.Replace(",", decimalSeparator).Replace(".", decimalSeparator);
            return double.TryParse(text, NumberStyles.Float, cultureInfo, out _)
                ? ValidationResult.ValidResult
                : new ValidationResult(false, "Enter a number.");
        }
    }
}
