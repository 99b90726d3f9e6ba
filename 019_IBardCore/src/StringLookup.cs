/// <summary>
/// Hidden-string helper of the first commit (pipe names and messages of the pipe server). It decodes
/// nothing: each id gives a stable token, its decimal text, so both ends of a name built from the
/// same id still agree.
/// </summary>
internal static class StringLookup
{
    public static string GetString(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
