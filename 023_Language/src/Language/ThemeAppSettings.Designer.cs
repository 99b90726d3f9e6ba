namespace Language {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed class ThemeAppSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static ThemeAppSettings defaultInstance = ((ThemeAppSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ThemeAppSettings())));
        
        public static ThemeAppSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Kod programu
        /// </summary>
        // NOTE: Generated code may require at least .NET Framework 4.5 or .NET Core/Standard 2.0.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("galraRix")]
        public string ProductCode {
            get {
                return ((string)(this["ProductCode"]));
            }
        }
        
        /// <summary>
        /// Nazwa programu
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("galraRix")]
        public string ApplicationName {
            get {
                return ((string)(this["ApplicationName"]));
            }
        }
        
        /// <summary>
        /// Domyślna angielska nazwa aplikacji
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("galraRix")]
        public string EnglishAppName {
            get {
                return ((string)(this["EnglishAppName"]));
            }
        }
        
        /// <summary>
        /// Pełna nazwa do odczytu
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("galraRix Backup Online")]
        public string FullApplicationName {
            get {
                return ((string)(this["FullApplicationName"]));
            }
        }
        
        /// <summary>
        /// Nazwa pliku wykonywalnego GUI agenta
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("iBardClient.exe")]
        public string GuiAgentExecutableName {
            get {
                return ((string)(this["GuiAgentExecutableName"]));
            }
        }
    }
}
