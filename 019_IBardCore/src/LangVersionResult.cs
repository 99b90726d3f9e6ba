/// <summary>
/// Wraps a newest-language-version response: its error goes to the base, and its version string is
/// kept for GetLangVersion. Implicit conversion creates it.
/// </summary>
internal sealed class LangVersionResult : BackupResponseBase
{
    private string version;
    private LangVersionResult(IBardCore.OnlineBackup.GetNewestLangVersionResponse response) : base(response.err) { version = response.ver; }

    public static implicit operator LangVersionResult(IBardCore.OnlineBackup.GetNewestLangVersionResponse response) {
        return new LangVersionResult(response);
    }

    public string GetLangVersion() {
        return version;
    }
}
