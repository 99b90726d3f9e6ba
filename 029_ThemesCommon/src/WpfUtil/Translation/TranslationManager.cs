using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace WpfUtil.Translation
{
    /// <summary>
    /// Gives the text of a key from the client's resources.
    /// </summary>
    public interface ITranslationProvider
    {
        /// <summary>The text of the key, or null when no resource has it.</summary>
        string Translate(string key);
    }

    /// <summary>
    /// Looks a key up in resource managers, in the order given, for the current UI culture.
    /// </summary>
    public class ResxTranslationProvider : ITranslationProvider
    {
        private readonly List<ResourceManager> _managers;

        public ResxTranslationProvider(IEnumerable<ResourceManager> managers)
        {
            _managers = new List<ResourceManager>(managers);
        }

        public string Translate(string key)
        {
            foreach (ResourceManager manager in _managers)
            {
                string text = manager.GetString(key, CultureInfo.CurrentUICulture);
                if (text != null)
                    return text;
            }
            return null;
        }
    }

    /// <summary>
    /// The client's translator; its provider is set at start-up.
    /// </summary>
    public class TranslationManager
    {
        private static readonly TranslationManager _instance = new TranslationManager();

        public static TranslationManager Instance
        {
            get { return _instance; }
        }

        public ITranslationProvider TranslationProvider { get; set; }

        /// <summary>The text of the key; the key itself when there is no provider or no text.</summary>
        public string TranslateStr(string key)
        {
            return TranslationProvider?.Translate(key) ?? key;
        }
    }
}
