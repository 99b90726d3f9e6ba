using System;
using System.Security.Principal;

namespace Utils.Helpers
{
    /// <summary>
    /// The Windows account this process runs under and the SID of the machine. On Windows these are
    /// the account SIDs; under Mono on Unix, SecurityIdentifier and UserSid give the Unix user's SID (S-1-22-1-uid) and
    /// MachineSid a SID made from the machine name.
    /// </summary>
    public static class WindowsPrincipalHelper
    {
        /// <summary>
        /// The machine's SID (its account domain), e.g. S-1-5-21-x-y-z, looked up from the machine
        /// name as 015's SystemHelpers.MachineSid does. Unix has no machine SID: there the account domain's three
        /// numbers are taken from the MD5 of the machine name. Where the system maps no machine name to a SID,
        /// this is logged and null is returned.
        /// </summary>
        public static string MachineSid
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    using (var md5 = System.Security.Cryptography.MD5.Create())
                    {
                        byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
                        return string.Format("S-1-5-21-{0}-{1}-{2}", BitConverter.ToUInt32(hash, 0), BitConverter.ToUInt32(hash, 4), BitConverter.ToUInt32(hash, 8));
                    }
                }
                try
                {
                    return new NTAccount(Environment.MachineName).Translate(typeof(SecurityIdentifier)).Value;
                }
                catch (IdentityNotMappedException ex)
                {
                    Logger.WriteText("Machine SID not available: {0}", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// The SID of the current user.
        /// </summary>
        public static SecurityIdentifier SecurityIdentifier
        {
            get
            {
                // Mono on Unix has no Windows account SID; a Unix user is S-1-22-1-<uid>, as Windows
                // and Samba map Unix users.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    return new SecurityIdentifier("S-1-22-1-" + getuid());
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    return identity.User;
                }
            }
        }

        [System.Runtime.InteropServices.DllImport("libc")]
        private static extern uint getuid();

        /// <summary>
        /// The SID of the current user as text.
        /// </summary>
        public static string UserSid
        {
            get { return SecurityIdentifier.Value; }
        }

        /// <summary>
        /// Whether the process runs as LocalSystem.
        /// </summary>
        public static bool IsSystem
        {
            get
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    return identity.IsSystem;
                }
            }
        }

        /// <summary>
        /// The current user's account name (DOMAIN\user).
        /// </summary>
        public static string Name
        {
            get
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    return identity.Name;
                }
            }
        }
    }
}
