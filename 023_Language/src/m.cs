/// <summary>
/// Hidden-string helper. The strings are not decoded here: each id stands for itself, so the
/// result is a stable token, the id's decimal text (resource keys and resource names included).
/// </summary>
internal static class m
{
    public static string cr(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
