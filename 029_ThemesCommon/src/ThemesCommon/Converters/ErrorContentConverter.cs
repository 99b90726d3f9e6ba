namespace ThemesCommon.Converters
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// A converter that handles extracting the error text from a validation error
    /// for a user control. The converter checks to see if the error is from an
    /// invalid data binding, and if so, the exception message is returned. If the
    /// exception is null, the error contect is returned. The error content is populated
    /// from the IDataErrorInfo implementation in the model. The converter also checks
    /// to see if the validation check is from the wrong validation rule and only
    /// displays the error from the correct validation rule.
    /// </summary>
    public class ErrorContentConverter : System.Windows.Data.IValueConverter
    {
        #region Data

        // If multiple validation rules are applied, only one error string will show at a time.
        // This causes the dual validation rules to cancel each other out. To work around this,
        // the last validation message is tracked. The correct error string will only display
        // on a correct validation case.
        private object _lastBinding = null;
        private ValidationRule _lastRule = null;
        private object _lastValue = null;

        #endregion // Data

        /// <summary>
        /// State lives on the converter instance, so every binding that shares one instance also
        /// shares the last binding, rule and message.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isNewBinding = true;
            var verr = (ValidationError)value;

            // Only change to new binding and error
            if (_lastBinding == verr.BindingInError &&
                _lastRule.GetType() == typeof(ExceptionValidationRule) &&
                verr.RuleInError.GetType() == typeof(DataErrorValidationRule))
            {
                // An IDataErrorInfo error that directly follows an exception error on the same
                // binding keeps the exception text, so the two rules do not overwrite each other.
                isNewBinding = false;
            }

            // Updated on every call, including a kept message, so the next call compares against
            // the latest rule.
            _lastBinding = verr.BindingInError;
            _lastRule = verr.RuleInError;

            // Just send the rule error
            if (isNewBinding)
            {
                var ex = verr.Exception;
                if (ex == null)
                {
                    _lastValue = verr.ErrorContent;
                }
                else
                {
                    // A conversion exception shows the localized resource text, not the
                    // exception's own message.
                    _lastValue = Language.Resource.ValidatesOnExceptionMessage;
                }
            }

            // When the binding is not new, the previous message is returned unchanged.
            return _lastValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
