namespace ValleVex.Wpf.Validation.BusinessRules
{
    /// <summary>
    /// A rule a view model checks a property value against; a disabled rule accepts every value.
    /// </summary>
    public abstract class BusinessRule
    {
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Returns the error message, or null when the value is valid or the rule is disabled.
        /// </summary>
        public string Validate(object value)
        {
            return IsEnabled ? ValidateValue(value) : null;
        }

        protected abstract string ValidateValue(object value);
    }
}
