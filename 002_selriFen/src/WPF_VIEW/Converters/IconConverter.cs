/*
 * Base for one-way converters that turn a bound value into a BitmapSource. Null passes through as
 * null without reaching the subclass, other values go to InternalConvert, and ConvertBack throws
 * NotSupportedException. Subclasses share the process-wide IconCache.Instance through the
 * IconCache property.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using RalvoRix.Paths;
using selriFen.Infrastructure;
using selriFen.WPF_VIEW.Helpers.Icons;
using selriFen.WPF_ViewModels.Utils;

namespace selriFen.WPF_View.Converters
{
    public abstract class IconConverter : IValueConverter
    {
		IconCache _iconCache;
		protected IconCache IconCache => _iconCache;

		public IconConverter()
		{
			_iconCache = IconCache.Instance;
		}

		#region IValueConverter Members

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return null;
	
			return InternalConvert(value);
		}

		protected abstract BitmapSource InternalConvert(object value);

		#endregion

    }
}
