using System.IO;
using System.Reflection;

namespace selriFen.Helpers
{
    /// <summary>
    /// Paths next to the installed programs. 019's RegistryApplicationSettings and 002 use it; it is
    /// compiled here, in the lower project (002 references 019).
    /// </summary>
    public static class AssemblyHelper
    {
        /// <summary>
        /// The folder the program's assemblies are installed in.
        /// </summary>
        public static string GetInstallationPath()
        {
            return Path.GetDirectoryName(typeof(AssemblyHelper).Assembly.Location);
        }

        /// <summary>
        /// A file name taken relative to the installation folder.
        /// </summary>
        public static string GetAbsolutePath(string fileName)
        {
            return Path.Combine(GetInstallationPath(), fileName);
        }
    }
}
