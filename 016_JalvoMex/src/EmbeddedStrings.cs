using System.Globalization;

/// <summary>
/// Hidden-string helper of this assembly. The texts are not recoverable: each id stands for itself,
/// so LookupString returns the id's decimal text as a stable token.
/// </summary>
internal static class EmbeddedStrings
{
    public static string LookupString(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
