/*
 * Collects the Explorer "Cache" folder of every user hive under HKEY_USERS, then adds the
 * InternetCache folder for the current process, keeping one copy of each path. Hives that are
 * missing the key or value, or that deny access, are skipped.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace RalvoRix
{
    /// <summary>
    /// Helper class for reading and writing to/from Registry
    /// </summary>
    public static class RegistryAccessHelper
    {
        public static string[] GetTempCacheFolders()
        {
            System.Collections.Generic.List<string> tempfolders = new List<string>();

            string[] subkeys = Microsoft.Win32.Registry.Users.GetSubKeyNames();
            foreach (string sub in subkeys)
            {
                // Skips the per-user "_Classes" hives, which hold class registrations rather than
                // shell folders.
                if (sub.Contains("_Classes")) { continue; }
                try
                {
                    // OpenSubKey opens the key read-only and returns null when the key does not
                    // exist.
                    Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.Users.OpenSubKey(sub + "\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders");
                    if (regKey == null) continue;
                    string val = regKey.GetValue("Cache") as string;
                    if (val == null) continue;
                    // List.Contains compares strings ordinally, so paths that differ only in case
                    // are both kept.
                    if (!tempfolders.Contains(val))
                    {
                        tempfolders.Add(val);
                    }
                }
                catch (SecurityException) { continue; }
            }

            string specialLocalFolder = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
            // Added last, and only if no user hive already reported the same string.
            if (! tempfolders.Contains(specialLocalFolder)) tempfolders.Add(specialLocalFolder);

            return tempfolders.ToArray();
        }
    }
}
