using System.Diagnostics;

namespace selriFen.Helpers
{
    /// <summary>
    /// Starts outside programs for the client.
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>
        /// Opens the address in the user's default browser.
        /// </summary>
        public static void OpenBrowser(string address)
        {
            Process.Start(address);
        }
    }
}
