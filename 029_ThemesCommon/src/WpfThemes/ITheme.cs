using System.Windows;
using ThemesCommon.Resources;

namespace WpfThemes
{
    // Interface for theme definition
    public interface ITheme
    {
        string Name { get; }
        IThemeResources ThemeResources { get; }

        // return Resource Dictionary containing theme resources
        ResourceDictionary GetThemeResourceDictionary();

        // set application resource dictionaries for theme
        void ApplyTheme(Application app);
        /// <summary>
        /// Undoes ApplyTheme on the same application, so themes can be swapped at runtime.
        /// </summary>
        void RemoveTheme(Application app);
    };
}
