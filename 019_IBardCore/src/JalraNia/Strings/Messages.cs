using System.Resources;

namespace JalraNia.Strings
{
    /// <summary>
    /// Message texts that 019 reads under JalraNia's string table (only 019 uses them, so they are
    /// compiled here). The texts are lost and not rewritten: Messages.resx is empty and each
    /// lookup returns null.
    /// </summary>
    internal static class Messages
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("JalraNia.Strings.Messages", typeof(Messages).Assembly);

        private static string Get(string name)
        {
            return resourceManager.GetString(name);
        }

        public static string Core_Com_AdresNotFound { get { return Get("Core_Com_AdresNotFound"); } }

        public static string Core_NoAddressConfigured { get { return Get("Core_NoAddressConfigured"); } }

        public static string Core_Com_EmptyPathInputFromCM { get { return Get("Core_Com_EmptyPathInputFromCM"); } }

        public static string Core_Com_CMPipeProblem { get { return Get("Core_Com_CMPipeProblem"); } }
    }
}
