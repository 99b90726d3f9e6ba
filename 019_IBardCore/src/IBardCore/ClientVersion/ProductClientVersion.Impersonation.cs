using IBardCore.Communication;

namespace IBardCore.ClientVersion
{
    public partial class ProductClientVersion
    {
        /// <summary>
        /// As the parameterless constructor, but a version set in the impersonation section is
        /// reported instead of the program's own.
        /// </summary>
        public ProductClientVersion(VersionImpersonationSection impersonation) : this()
        {
            if (impersonation != null && !string.IsNullOrEmpty(impersonation.Version))
                SetVersionNumber(new System.Version(impersonation.Version));
        }
    }
}
