using System;
using System.Windows;
using DefaultTheme.Resources;
using ThemesCommon.Resources;
using WpfThemes;

namespace DefaultTheme
{
    /// <summary>
    /// The default theme ("Default"): its resources (tray icons, login animation) and its
    /// dictionaries (window, menu, list view, tooltip decorator and progress bar styles), which
    /// ApplyTheme merges into the application's resources.
    /// </summary>
    public class DefaultThemeDefinition : ITheme
    {
        private static readonly string[] DictionaryUris =
        {
            "/DefaultTheme;component/src/selriFen/Themes/Behaviors/WindowControl.xaml",
            "/DefaultTheme;component/src/selriFen/Themes/Behaviors/MenuControl.xaml",
            "/DefaultTheme;component/src/selriFen/Themes/Default/ListView.xaml",
            "/DefaultTheme;component/src/selriFen/Themes/Default/ToolTipDecorator.xaml",
            "/DefaultTheme;component/src/selriFen/WPF_VIEW/Themes/Default/Styles/Controls/ProgressBar.xaml",
        };

        private readonly IThemeResources _themeResources = new ThemeResources();
        private ResourceDictionary _applied;

        public string Name
        {
            get { return "Default"; }
        }

        public IThemeResources ThemeResources
        {
            get { return _themeResources; }
        }

        /// <summary>A new dictionary that merges the theme's dictionaries.</summary>
        public ResourceDictionary GetThemeResourceDictionary()
        {
            var dictionary = new ResourceDictionary();
            foreach (string uri in DictionaryUris)
                dictionary.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(uri, UriKind.Relative) });
            return dictionary;
        }

        public void ApplyTheme(Application app)
        {
            RemoveTheme(app);
            _applied = GetThemeResourceDictionary();
            app.Resources.MergedDictionaries.Add(_applied);
        }

        public void RemoveTheme(Application app)
        {
            if (_applied == null) return;
            app.Resources.MergedDictionaries.Remove(_applied);
            _applied = null;
        }
    }
}
