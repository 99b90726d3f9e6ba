namespace galraRix.Api.Helpers
{
    /// <summary>
    /// Gives the text shown to an API caller for a resource text. The resources are already looked
    /// up for the current UI culture, so the text is passed on as it is; a missing text stays null.
    /// </summary>
    internal static class TranslationHelper
    {
        public static string Translate(string text)
        {
            return text;
        }
    }
}
