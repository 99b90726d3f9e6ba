using System;
using System.Globalization;
using System.Windows.Data;

namespace selriFen.WPF_View.Converters
{
    /// <summary>
    /// Binds a radio button to one value of an enum (the parameter, by name): checked when the value
    /// is that one; checking it sets that value.
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && Enum.Parse(value.GetType(), (string)parameter).Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? Enum.Parse(targetType, (string)parameter) : Binding.DoNothing;
        }
    }
}
