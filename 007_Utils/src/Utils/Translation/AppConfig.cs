namespace Utils.Translation
{
    /// <summary>
    /// The application's language as the server is told it: the code of the language that
    /// TranslationManager reads texts in ("pl", "en", "fr" or "de").
    /// </summary>
    public class AppConfig
    {
        private static readonly AppConfig _instance = new AppConfig();

        private AppConfig()
        {
        }

        public static AppConfig Instance
        {
            get { return _instance; }
        }

        public string LanguageCode
        {
            get { return TranslationManager.CurrentLanguage.ToString().ToLowerInvariant(); }
        }
    }
}
