using System.Resources;

namespace Utils.Translation
{
    /// <summary>
    /// Holds the resource managers of each language and looks a text up in them.
    /// </summary>
    public interface ITranslationProvider
    {
        /// <summary>
        /// Adds a resource manager for that language; a language may have several, which are
        /// asked in the order they were added.
        /// </summary>
        void AddManager(TranslationProviderLanguage language, ResourceManager manager);

        /// <summary>
        /// The text of that key in that language, or null when no manager of that language has it.
        /// </summary>
        string GetString(TranslationProviderLanguage language, string key);
    }
}
