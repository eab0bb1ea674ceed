/*
 * Checks a value that is an int, or a string in the current culture's integer format, against an
 * inclusive range; it returns a message on failure and null on success.
 */
using System.Globalization;

namespace ValleVex.Wpf.Validation.BusinessRules
{
    /// <summary>
    /// Accepts an integer from MinInclusive to Max, both ends included.
    /// </summary>
    public class IntegerRangeValidationRule : BusinessRule
    {
        public int MinInclusive { get; set; } = int.MinValue;

        public int Max { get; set; } = int.MaxValue;

        protected override string ValidateValue(object value)
        {
            int number;
            if (value is int intValue)
            {
                number = intValue;
            }
            else if (!(value is string text) || !int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out number))
            {
                return "Enter a whole number.";
            }

            // Example: with MinInclusive 1 and Max 10, "10" passes and "11" gives "Enter a number
            // from 1 to 10."
            if (number < MinInclusive || number > Max)
            {
                return string.Format(CultureInfo.CurrentCulture, "Enter a number from {0} to {1}.", MinInclusive, Max);
            }

            return null;
        }
    }
}
