/// <summary>
/// The hidden-string helper the decompiled files call. It decodes nothing: each id gives a stable
/// token, its decimal text, so that both ends of a name built from it still agree.
/// </summary>
internal static class StringLookup
{
    public static string GetString(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
