/// <summary>
/// Formats an integer into text using one of two format strings that share a second argument.
/// </summary>
internal sealed class MessageFormatter
{
	public static string[] Labels = new string[]
	{
		m.cr(759936547),
		m.cr(759936560)
	};

	public static string FormatPrimary(int value)
	{
		return string.Format(m.cr(759936527), m.cr(759936529), value);
	}

	public static string FormatSecondary(int value)
	{
		// Differs from FormatPrimary only in its format string.
		return string.Format(m.cr(759936609), m.cr(759936529), value);
	}
}
