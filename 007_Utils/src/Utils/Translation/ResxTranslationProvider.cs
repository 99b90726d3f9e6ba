using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace Utils.Translation
{
    /// <summary>
    /// Translation provider over the resource managers (.resx) registered per language.
    /// </summary>
    internal sealed class ResxTranslationProvider : ITranslationProvider
    {
        private readonly object _lock = new object();
        private readonly Dictionary<TranslationProviderLanguage, List<ResourceManager>> _managers = new Dictionary<TranslationProviderLanguage, List<ResourceManager>>();

        public void AddManager(TranslationProviderLanguage language, ResourceManager manager)
        {
            lock (_lock)
            {
                List<ResourceManager> managers;
                if (!_managers.TryGetValue(language, out managers))
                {
                    managers = new List<ResourceManager>();
                    _managers.Add(language, managers);
                }
                managers.Add(manager);
            }
        }

        public string GetString(TranslationProviderLanguage language, string key)
        {
            ResourceManager[] managers;
            lock (_lock)
            {
                List<ResourceManager> list;
                if (!_managers.TryGetValue(language, out list))
                    return null;
                managers = list.ToArray();
            }
            foreach (ResourceManager manager in managers)
            {
                // Each language has its own resource set, so the neutral culture is asked.
                string text = manager.GetString(key, CultureInfo.InvariantCulture);
                if (text != null)
                    return text;
            }
            return null;
        }
    }
}
