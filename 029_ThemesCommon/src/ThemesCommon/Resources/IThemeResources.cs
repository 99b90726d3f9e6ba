/*
 * Declares a theme's resources: a resource manager, main icons for enabled, disabled and warning
 * states, and login-progress icons.
 */
using System.Drawing;
using System.Resources;

namespace ThemesCommon.Resources
{
    public interface IThemeResources
    {
        ResourceManager Base { get; }
        Icon[] LoginInProgressIcon { get; }
        Icon MainIcon { get; }
        Icon MainIconDisabled { get; }
        Icon MainIconDisabledWithWarnings { get; }
        Icon MainIconWithWarnings { get; }
    }
}
