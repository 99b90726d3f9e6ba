using System.Globalization;

/// <summary>
/// Hidden-string helper: the names it stood for are not decoded; each id gives a stable token, its
/// decimal text (so ResourceStrings finds the resources embedded under those tokens).
/// </summary>
internal static class ColumnNameLookup
{
	internal static string ji(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
}
