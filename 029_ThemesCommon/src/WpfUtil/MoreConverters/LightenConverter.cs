using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfUtil.MoreConverters
{
    /// <summary>
    /// Flag to opacity: true (busy) dims the element to half, false leaves it fully opaque. The
    /// client's views find it as the resource "LightenConverter".
    /// </summary>
    public class LightenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? 0.5 : 1.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
