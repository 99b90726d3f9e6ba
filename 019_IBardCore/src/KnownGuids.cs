/// <summary>
/// Holds 43 public static Guid fields, each parsed during type initialization from a string
/// returned by StringResolver, so any string that is not a valid GUID makes use of the class fail
/// with a TypeInitializationException. FormatGuidAsHexGroups renders the guid with a resolved
/// format string. It then cuts the first 32 characters into eleven pieces: lengths 8, 4 and 4,
/// followed by eight pairs of 2 at offsets 16 to 30. These are passed as arguments 0 to 10 of a
/// resolved composite format. A rendering shorter than 32 characters makes Substring throw
/// ArgumentOutOfRangeException.
/// </summary>
internal sealed class KnownGuids
{
    public static System.Guid KnownGuid01 = new System.Guid(StringResolver.GetString(627455367));
    public static System.Guid KnownGuid02 = new System.Guid(StringResolver.GetString(627455314));
    public static System.Guid KnownGuid03 = new System.Guid(StringResolver.GetString(627455337));
    public static System.Guid KnownGuid04 = new System.Guid(StringResolver.GetString(627455236));
    public static System.Guid KnownGuid05 = new System.Guid(StringResolver.GetString(627455187));
    public static System.Guid KnownGuid06 = new System.Guid(StringResolver.GetString(627455214));
    public static System.Guid KnownGuid07 = new System.Guid(StringResolver.GetString(627455109));
    public static System.Guid KnownGuid08 = new System.Guid(StringResolver.GetString(627455056));
    public static System.Guid KnownGuid09 = new System.Guid(StringResolver.GetString(627455087));
    public static System.Guid KnownGuid10 = new System.Guid(StringResolver.GetString(627455034));
    public static System.Guid KnownGuid11 = new System.Guid(StringResolver.GetString(627455953));
    public static System.Guid KnownGuid12 = new System.Guid(StringResolver.GetString(627455980));
    public static System.Guid KnownGuid13 = new System.Guid(StringResolver.GetString(627455931));
    public static System.Guid KnownGuid14 = new System.Guid(StringResolver.GetString(627455830));
    public static System.Guid KnownGuid15 = new System.Guid(StringResolver.GetString(627455853));
    public static System.Guid KnownGuid16 = new System.Guid(StringResolver.GetString(627455800));
    public static System.Guid KnownGuid17 = new System.Guid(StringResolver.GetString(627455703));
    public static System.Guid KnownGuid18 = new System.Guid(StringResolver.GetString(627455714));
    public static System.Guid KnownGuid19 = new System.Guid(StringResolver.GetString(627455673));
    public static System.Guid KnownGuid20 = new System.Guid(StringResolver.GetString(627455572));
    public static System.Guid KnownGuid21 = new System.Guid(StringResolver.GetString(627455587));
    public static System.Guid KnownGuid22 = new System.Guid(StringResolver.GetString(627455550));
    public static System.Guid KnownGuid23 = new System.Guid(StringResolver.GetString(627454421));
    public static System.Guid KnownGuid24 = new System.Guid(StringResolver.GetString(627454432));
    public static System.Guid KnownGuid25 = new System.Guid(StringResolver.GetString(627454399));
    public static System.Guid KnownGuid26 = new System.Guid(StringResolver.GetString(627454282));
    public static System.Guid KnownGuid27 = new System.Guid(StringResolver.GetString(627454305));
    public static System.Guid KnownGuid28 = new System.Guid(StringResolver.GetString(627454268));
    public static System.Guid KnownGuid29 = new System.Guid(StringResolver.GetString(627454155));
    public static System.Guid KnownGuid30 = new System.Guid(StringResolver.GetString(627454182));
    public static System.Guid KnownGuid31 = new System.Guid(StringResolver.GetString(627454141));
    public static System.Guid KnownGuid32 = new System.Guid(StringResolver.GetString(627454024));
    public static System.Guid KnownGuid33 = new System.Guid(StringResolver.GetString(627454055));
    public static System.Guid KnownGuid34 = new System.Guid(StringResolver.GetString(627454002));
    public static System.Guid KnownGuid35 = new System.Guid(StringResolver.GetString(627454921));
    public static System.Guid KnownGuid36 = new System.Guid(StringResolver.GetString(627454948));
    public static System.Guid KnownGuid37 = new System.Guid(StringResolver.GetString(627454899));
    public static System.Guid KnownGuid38 = new System.Guid(StringResolver.GetString(627454798));
    public static System.Guid KnownGuid39 = new System.Guid(StringResolver.GetString(627454821));
    public static System.Guid KnownGuid40 = new System.Guid(StringResolver.GetString(627454768));
    public static System.Guid KnownGuid41 = new System.Guid(StringResolver.GetString(627454671));
    public static System.Guid KnownGuid42 = new System.Guid(StringResolver.GetString(627454618));
    public static System.Guid KnownGuid43 = new System.Guid(StringResolver.GetString(627454641));

    public static string FormatGuidAsHexGroups(System.Guid guid)
    {
        string hexString = guid.ToString(StringResolver.GetString(627454540));

        string standardFormat = string.Format(StringResolver.GetString(627454532),
                                            hexString.Substring(0, 8),
                                            hexString.Substring(8, 4),
                                            hexString.Substring(12, 4),
                                            hexString.Substring(16, 2),
                                            hexString.Substring(18, 2),
                                            hexString.Substring(20, 2),
                                            hexString.Substring(22, 2),
                                            hexString.Substring(24, 2),
                                            hexString.Substring(26, 2),
                                            hexString.Substring(28, 2),
                                            hexString.Substring(30, 2));

        return standardFormat;
    }
}
