/// <summary>
/// Hidden-string helper of the first commit. It decodes nothing: each id gives a stable token, its
/// decimal text, so both ends of a name built from the same id still agree.
/// </summary>
internal static class StringResolver
{
    public static string GetString(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
