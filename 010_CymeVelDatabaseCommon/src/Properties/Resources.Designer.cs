namespace CymeVel.DatabaseCommon {
    /// <summary>
    /// Message texts of this assembly (Properties/Resources.resx). The texts were not kept: the
    /// resource is empty and each lookup returns null.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CymeVel.DatabaseCommon.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string LockIsInvalid {
            get {
                return ResourceManager.GetString("LockIsInvalid");
            }
        }
    }
}
