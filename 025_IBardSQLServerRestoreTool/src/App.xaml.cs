/*
 * Application startup: the constructor gives MessageBoxHelper the UI dispatcher, registers one
 * resource manager for each of the four languages with the shared translation provider, and only
 * then loads the XAML-defined application resources.
 */
using System.Windows;
using Utils.Translation;
using System.Resources;
using Language;
using IBardSQLServerRestoreTool.Model;

namespace IBardSQLServerRestoreTool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
       public App()
       {
            // Stored first, before translations or XAML load, so the helper holds this
            // application's dispatcher from the start.
            MessageBoxHelper.guiDispatcher = this.Dispatcher;

            // Each language key is paired with the resource class for that language.
            TranslationManager.Instance.TranslationProvider.AddManager(TranslationProviderLanguage.Pl, new ResourceManager(typeof(ResourcePl)));
            TranslationManager.Instance.TranslationProvider.AddManager(TranslationProviderLanguage.En, new ResourceManager(typeof(ResourceEn)));
            TranslationManager.Instance.TranslationProvider.AddManager(TranslationProviderLanguage.Fr, new ResourceManager(typeof(ResourceFr)));
            TranslationManager.Instance.TranslationProvider.AddManager(TranslationProviderLanguage.De, new ResourceManager(typeof(ResourceDe)));
            // Runs after all managers are registered, so they exist before any XAML is loaded.
            InitializeComponent();
       }
    }
}
