using System.Globalization;
using System.Threading;

namespace Utils.Translation
{
    /// <summary>
    /// Looks texts up in the language of the current thread's UI culture (Pl, En, Fr, De; any
    /// other culture reads English). A text missing in that language is taken from English; a
    /// text missing in English too comes back as its key.
    /// </summary>
    public class TranslationManager
    {
        private static readonly TranslationManager _instance = new TranslationManager();

        private TranslationManager()
        {
            TranslationProvider = new ResxTranslationProvider();
        }

        public static TranslationManager Instance
        {
            get { return _instance; }
        }

        public ITranslationProvider TranslationProvider { get; set; }

        /// <summary>
        /// The language of the current thread's UI culture.
        /// </summary>
        internal static TranslationProviderLanguage CurrentLanguage
        {
            get
            {
                switch (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "pl": return TranslationProviderLanguage.Pl;
                    case "fr": return TranslationProviderLanguage.Fr;
                    case "de": return TranslationProviderLanguage.De;
                    default: return TranslationProviderLanguage.En;
                }
            }
        }

        public static string GetString(string key)
        {
            ITranslationProvider provider = Instance.TranslationProvider;
            TranslationProviderLanguage language = CurrentLanguage;
            string text = provider.GetString(language, key);
            if (text == null && language != TranslationProviderLanguage.En)
                text = provider.GetString(TranslationProviderLanguage.En, key);
            return text ?? key;
        }
    }
}
