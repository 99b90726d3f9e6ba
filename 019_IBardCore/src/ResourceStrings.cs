/// <summary>
/// Holds resolved resource strings: names resolves two entries when the type loads, and both format
/// methods fill a resolved format string with the same resolved label and the given integer.
/// </summary>
internal sealed class ResourceStrings
{
    public static string[] names = new string[] { StringResolver.GetString(627455454), StringResolver.GetString(627455437) };

    public static string FormatItemCount(int value)
    {
        string format = StringResolver.GetString(627455474);
        string label = StringResolver.GetString(627455468);
        return string.Format(format, label, value);
    }

    public static string FormatItemSize(int value)
    {
        string format = StringResolver.GetString(627455388);
        string label = StringResolver.GetString(627455468);
        return string.Format(format, label, value);
    }
}
