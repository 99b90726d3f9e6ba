/*
 * Converts between an EncryptionType and a bool for a toggle: RemoteSystem maps to false and every
 * other value to true.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JalraNia.FunctionalSubsystems.Crypt;

namespace selriFen.WPF_View.Converters
{

	[ValueConversion(typeof(EncryptionType), typeof(bool))]
	public class BoolToEncryptionConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			EncryptionType et = (EncryptionType) value;
			return et != EncryptionType.RemoteSystem;
		}
        
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool isEncrypted = (bool) value;

			// True always becomes Encrypted, whatever non-RemoteSystem value produced it.
			return isEncrypted ? EncryptionType.Encrypted : EncryptionType.RemoteSystem;
		}
	}
}
