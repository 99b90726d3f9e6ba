/*
 * Supplies the default theme's resources through IThemeResources: a resource manager over the
 * theme's properties resources, the frames of the login-in-progress animation, and four variants
 * of the main icon. Each icon getter forwards to InternalThemeResources, so this class holds no
 * state of its own and every value is produced again on each read.
 */
using System.Resources;
using System.Drawing;
using ThemesCommon.Resources;


namespace DefaultTheme.Resources
{
    public class ThemeResources : IThemeResources
    {
        /// <summary>
        /// Each read builds a new ResourceManager over DefaultTheme.Properties.Resources, so a
        /// caller that looks up many strings should keep the returned instance rather than read
        /// this property every time.
        /// </summary>
        public ResourceManager Base
        {
            get
            {
                return new ResourceManager(typeof(DefaultTheme.Properties.Resources));
            }
        }

        /// <summary>
        /// Returns a new 16-element array on each read, where index i holds frame i; a caller may
        /// reorder or replace entries without touching the arrays other callers received.
        /// </summary>
        public Icon[] LoginInProgressIcon
        {
            get
            {
                return new Icon[]
                {
                    InternalThemeResources.LoginInProgressIconFrame0,InternalThemeResources.LoginInProgressIconFrame1,
                    InternalThemeResources.LoginInProgressIconFrame2,InternalThemeResources.LoginInProgressIconFrame3,
                    InternalThemeResources.LoginInProgressIconFrame4,InternalThemeResources.LoginInProgressIconFrame5,
                    InternalThemeResources.LoginInProgressIconFrame6,InternalThemeResources.LoginInProgressIconFrame7,
                    InternalThemeResources.LoginInProgressIconFrame8,InternalThemeResources.LoginInProgressIconFrame9,
                    InternalThemeResources.LoginInProgressIconFrame10,InternalThemeResources.LoginInProgressIconFrame11,
                    InternalThemeResources.LoginInProgressIconFrame12,InternalThemeResources.LoginInProgressIconFrame13,
                    InternalThemeResources.LoginInProgressIconFrame14,InternalThemeResources.LoginInProgressIconFrame15,
                };
            }
        }

        public System.Drawing.Icon MainIcon
        {
            get
            {
                return InternalThemeResources.MainIcon;
            }
        }

        public System.Drawing.Icon MainIconDisabled
        {
            get
            {
                return InternalThemeResources.MainIconDisabled;
            }
        }

        public System.Drawing.Icon MainIconDisabledWithWarnings
        {
            get
            {
                return InternalThemeResources.MainIconDisabledWithWarnings;
            }
        }

        public System.Drawing.Icon MainIconWithWarnings
        {
            get
            {
                return InternalThemeResources.MainIconWithWarnings;
            }
        }
    }
}
