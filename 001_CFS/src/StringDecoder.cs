/// <summary>
/// Hidden-string helper. The strings are not decoded here: each id stands for itself, so the
/// result is a stable token, the id's decimal text.
/// </summary>
internal static class StringDecoder
{
    public static string DecodeString(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
