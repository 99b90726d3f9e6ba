/*
 * Exposes four read-only, application-scoped text settings through one shared instance wrapped by
 * ApplicationSettingsBase.Synchronized, so reads from several threads go through the synchronized
 * wrapper. Each property looks its value up by name in the settings store and falls back to the
 * attribute default when the configuration supplies none.
 */
namespace DefaultTheme.Settings {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed partial class ThemeAppSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once when the type is first used; Default hands this same instance to every
        /// caller.
        /// </summary>
        private static ThemeAppSettings defaultInstance = ((ThemeAppSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ThemeAppSettings())));
        
        public static ThemeAppSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application-scoped settings have no setter here, so a different value has to come from
        /// the application's configuration file rather than from code.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("galraRix")]
        public string ProductCode {
            get {
                // The indexer key must match the property name exactly, and the cast to string
                // expects the stored value to be text.
                return ((string)(this["ProductCode"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("galraRix")]
        public string ApplicationName {
            get {
                return ((string)(this["ApplicationName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("galraRix")]
        public string EnglishAppName {
            get {
                return ((string)(this["EnglishAppName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("galraRix Backup Online")]
        public string FullApplicationName {
            get {
                return ((string)(this["FullApplicationName"]));
            }
        }
    }
}
