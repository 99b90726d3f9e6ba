using System.Collections.Generic;
using selriFen.Infrastructure;
using ThemesCommon.Resources;
using WpfThemes;

namespace selriFen.WPF_View.Icons
{
    /// <summary>
    /// The tray icons of the theme in use (ITheme.ThemeResources): the main one and the disabled
    /// one, each with its warning variant, and the frames shown while logging on.
    /// </summary>
    public static class IconsStorage
    {
        /// <summary>Milliseconds between two frames of the log-on animation.</summary>
        private const int LogingInProgressInterval = 250;

        private static IconWithPossiblyWarning _mainIcon;
        private static IconWithPossiblyWarning _disabledIcon;
        private static AnimatedIcon _logingInProgressIcon;

        private static IThemeResources Resources
        {
            get { return ViewContainer.Resolve<ITheme>().ThemeResources; }
        }

        public static IconWithPossiblyWarning MainIcon
        {
            get { return _mainIcon ?? (_mainIcon = new IconWithPossiblyWarning(Resources.MainIcon, Resources.MainIconWithWarnings)); }
        }

        public static IconWithPossiblyWarning DisabledIcon
        {
            get { return _disabledIcon ?? (_disabledIcon = new IconWithPossiblyWarning(Resources.MainIconDisabled, Resources.MainIconDisabledWithWarnings)); }
        }

        public static AnimatedIcon LogingInProgressIcon
        {
            get
            {
                return _logingInProgressIcon ?? (_logingInProgressIcon = new AnimatedIcon(Resources.MainIcon,
                                                                                          new List<System.Drawing.Icon>(Resources.LoginInProgressIcon),
                                                                                          LogingInProgressInterval, true));
            }
        }
    }
}
