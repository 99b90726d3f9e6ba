/*
 * Keeps four bindable graphics toggles (animations, shadows, transparency and overlays), and each
 * setter stores the value, raises its change notification and switches the save command on.
 * Shadows are tied to transparency, so turning transparency off clears shadows as well. The name
 * of the current theme, resolved from the view container, decides whether animations may be
 * changed at all; no stored field does.
 */
using System.Windows.Input;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels;

namespace selriFen.VIEW_MODEL.Workspace
{
    public class GraphicsSettingsVM : BaseViewModel
    {
        #region Private fields

        private SettingsService _settingsService;

        /// <summary>
        /// Every flag starts true, so a new instance reports all effects on and the save command
        /// enabled before the user touches anything.
        /// </summary>
        private bool _enableAnimations = true;
        private bool _enableShadows = true;
        private bool _enableTransparency = true;
        private bool _isSaveGraphicsSettingsCommandEnabled = true;
        private bool _enableOverlays = true;

        #endregion

        #region Public Properties

        public bool EnableOverlays
        {
            get
            {
                return _enableOverlays;
            }
            set
            {
                _enableOverlays = value;
                OnPropertyChanged("EnableOverlays");
                // Any write marks the settings as savable, even one that stores the value already
                // held.
                IsSaveGraphicsSettingsCommandEnabled = true;
            }
        }

        public bool EnableTransparency
        {
            get
            {
                return _enableTransparency;
            }
            set
            {
                _enableTransparency = value;
                // The check reads the property after the field is set, so it sees the new value.
                // False forces EnableShadows to false through its setter, which raises its own
                // notification, while true leaves shadows unchanged.
                if (!EnableTransparency) EnableShadows = false;
                OnPropertyChanged("EnableTransparency");
                IsSaveGraphicsSettingsCommandEnabled = true;
            }
        }

        public bool EnableShadows
        {
            get
            {
                return _enableShadows;
            }
            set
            {
                _enableShadows = value;
                OnPropertyChanged("EnableShadows");
                IsSaveGraphicsSettingsCommandEnabled = true;
            }
        }
        
        public bool CanChangeAnimationsState
        {
            get
            {
                // The theme is resolved on every read, so the answer follows the active theme.
                // Only a name equal to "Default" by C#'s case-sensitive ordinal string comparison
                // allows it.
                var t = selriFen.Infrastructure.ViewContainer.Resolve<WpfThemes.ITheme>();
                var themeName = t.Name;
                return themeName == "Default";
            }
        }

        public bool EnableAnimations
        {
            get
            {
                return _enableAnimations;
            }
            set
            {
                _enableAnimations = value;
                OnPropertyChanged("EnableAnimations");
                IsSaveGraphicsSettingsCommandEnabled = true;
            }
        }

        public ICommand SaveGraphicsSettingsCommand
        {
            get
            {
                // A new RelayCommand is built on each get, carrying only an execute delegate.
                return new RelayCommand(
                    param => SaveGraphicsSettings()
                );
            }
        }

        public bool IsSaveGraphicsSettingsCommandEnabled
        {
            get
            {
                return _isSaveGraphicsSettingsCommandEnabled;
            }

            set
            {
                _isSaveGraphicsSettingsCommandEnabled = value;
                OnPropertyChanged("IsSaveGraphicsSettingsCommandEnabled");
            }
        }
        
        #endregion

        #region Private/Protected Methods

        private void SaveGraphicsSettings()
        {
        }

        protected override void OnOpen()
        {
        }
        #endregion
    }
}
