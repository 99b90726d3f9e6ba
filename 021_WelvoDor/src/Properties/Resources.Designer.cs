namespace WelvoDor.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WelvoDor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string dbcreate
        {
            get
            {
                return ResourceManager.GetString("dbcreate", resourceCulture);
            }
        }

        internal static string profilesNewFile
        {
            get
            {
                return ResourceManager.GetString("profilesNewFile", resourceCulture);
            }
        }

        internal static string profilesVersion1
        {
            get
            {
                return ResourceManager.GetString("profilesVersion1", resourceCulture);
            }
        }

        internal static string profilesVersion2
        {
            get
            {
                return ResourceManager.GetString("profilesVersion2", resourceCulture);
            }
        }

        internal static string upgradingToVersion10
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion10", resourceCulture);
            }
        }

        internal static string upgradingToVersion11
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion11", resourceCulture);
            }
        }

        internal static string upgradingToVersion12
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion12", resourceCulture);
            }
        }

        internal static string upgradingToVersion13
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion13", resourceCulture);
            }
        }

        internal static string upgradingToVersion15
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion15", resourceCulture);
            }
        }

        internal static string upgradingToVersion16
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion16", resourceCulture);
            }
        }

        internal static string upgradingToVersion2
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion2", resourceCulture);
            }
        }

        internal static string upgradingToVersion3
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion3", resourceCulture);
            }
        }

        internal static string upgradingToVersion4_alterPart
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion4_alterPart", resourceCulture);
            }
        }

        internal static string upgradingToVersion4_createPart
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion4_createPart", resourceCulture);
            }
        }

        internal static string upgradingToVersion5
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion5", resourceCulture);
            }
        }

        internal static string upgradingToVersion6
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion6", resourceCulture);
            }
        }

        internal static string upgradingToVersion7
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion7", resourceCulture);
            }
        }

        internal static string upgradingToVersion8
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion8", resourceCulture);
            }
        }

        internal static string upgradingToVersion9
        {
            get
            {
                return ResourceManager.GetString("upgradingToVersion9", resourceCulture);
            }
        }
    }
}
