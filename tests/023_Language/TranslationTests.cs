using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Threading;
using Utils.Translation;
using Xunit;

namespace Tests.Translation
{
    public class TranslationTests
    {
        private sealed class Texts : ResourceManager
        {
            private readonly Dictionary<string, string> _texts;
            public Texts(Dictionary<string, string> texts) { _texts = texts; }
            public override string GetString(string name, CultureInfo culture)
            {
                string text;
                return _texts.TryGetValue(name, out text) ? text : null;
            }
        }

        private static T InCulture<T>(string culture, Func<T> read)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            try { return read(); }
            finally { Thread.CurrentThread.CurrentUICulture = saved; }
        }

        [Fact]
        public void GetString_TakesTheCurrentLanguage_FallsBackToEnglish_ThenToTheKey()
        {
            var provider = new ResxTranslationProvider();
            provider.AddManager(TranslationProviderLanguage.En, new Texts(new Dictionary<string, string> { { "k1", "en1" }, { "k2", "en2" } }));
            provider.AddManager(TranslationProviderLanguage.De, new Texts(new Dictionary<string, string> { { "k1", "de1" } }));
            provider.AddManager(TranslationProviderLanguage.De, new Texts(new Dictionary<string, string> { { "k3", "de3" } }));
            ITranslationProvider saved = TranslationManager.Instance.TranslationProvider;
            TranslationManager.Instance.TranslationProvider = provider;
            try
            {
                Assert.Equal("de1", InCulture("de-DE", () => TranslationManager.GetString("k1")));
                Assert.Equal("de3", InCulture("de-AT", () => TranslationManager.GetString("k3")));
                Assert.Equal("en2", InCulture("de-DE", () => TranslationManager.GetString("k2")));
                Assert.Equal("en1", InCulture("pl-PL", () => TranslationManager.GetString("k1")));
                Assert.Equal("en1", InCulture("it-IT", () => TranslationManager.GetString("k1")));
                Assert.Equal("k4", InCulture("de-DE", () => TranslationManager.GetString("k4")));
            }
            finally
            {
                TranslationManager.Instance.TranslationProvider = saved;
            }
        }

        [Fact]
        public void LanguageResource_RegistersItsResourceSets_AndALostTextReadsAsItsToken()
        {
            Assert.Equal("759938663", InCulture("fr-FR", () => Language.Resource.QPFD_Retry));
            Assert.Null(Language.ResourceDe.ResourceManager.GetString("759938663"));
            Assert.Null(Language.ResourceFr.ResourceManager.GetString("759938663"));
            Assert.Null(Language.ResourcePl.ResourceManager.GetString("759938663"));
        }
    }
}
