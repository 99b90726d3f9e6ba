namespace DatabaseCommonTools.Properties {
    /// <summary>
    /// SQL texts kept as resources (ScriptFiles.resx).
    /// </summary>
    public class ScriptFiles {

        private static global::System.Resources.ResourceManager resourceMan;

        internal ScriptFiles() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DatabaseCommonTools.Properties.ScriptFiles", typeof(ScriptFiles).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Selects the id of the default profile row of the table named by {0}.
        /// </summary>
        public static string DatabaseDefaultSelect {
            get {
                return ResourceManager.GetString("DatabaseDefaultSelect");
            }
        }
    }
}
