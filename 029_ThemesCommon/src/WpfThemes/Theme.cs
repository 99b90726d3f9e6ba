using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media.Animation;

namespace WpfThemes
{
    /// <summary>
    /// The options of the theme in use, shared by the client and the theme's dictionaries.
    /// </summary>
    public static class Theme
    {
        private static readonly ThemeOptions _options = new ThemeOptions();

        public static ThemeOptions Options
        {
            get { return _options; }
        }
    }

    /// <summary>
    /// Look options of the theme; a change raises PropertyChanged with the option's name.
    /// </summary>
    public class ThemeOptions : INotifyPropertyChanged
    {
        private readonly List<KeyValuePair<object, Storyboard>> _storyboards = new List<KeyValuePair<object, Storyboard>>();
        private bool _isShadowVisibleForWindow = true;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Whether windows draw their shadow (on by default).</summary>
        public bool IsShadowVisibleForWindow
        {
            get { return _isShadowVisibleForWindow; }
            set
            {
                if (_isShadowVisibleForWindow == value) return;
                _isShadowVisibleForWindow = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsShadowVisibleForWindow"));
            }
        }

        /// <summary>
        /// Records a storyboard that the theme runs, with the object it belongs to (may be null).
        /// </summary>
        public void AddStroyboardHandle(object owner, Storyboard storyboard)
        {
            lock (_storyboards)
            {
                _storyboards.Add(new KeyValuePair<object, Storyboard>(owner, storyboard));
            }
        }
    }
}
