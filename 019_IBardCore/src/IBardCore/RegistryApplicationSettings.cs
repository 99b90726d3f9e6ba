/*
 * Reads and writes settings in the current user's registry hive. A static class maps each setting
 * to a value under one of two keys, and RegistyApplicationSettings offers the same properties
 * through IApplicationSettings by forwarding every get and set to it. Proxy properties are stored
 * as a BinaryFormatter blob, the startup flag as the presence of a command value, and the
 * installation path is read with a fallback. Each access opens its key again, so nothing is held
 * between calls.
 */
using System;
using Microsoft.Win32;
using selriFen.Helpers;
using JalraNia.Proxy;
using JalraNia.HighLevelLogic;
using Utils;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace IBardCore
{
    /*!
    @class RegistryIBardSettingsProxy
    @brief Proxy wrapper for Registry based settings.
    Loads and saves to Registry
    */
    public static class RegistryIBardSettingsProxy
    {
        static private RegistryKey GetRegistryIbardInstallationKey()
        {
            const string subkeyName = "SOFTWARE\\Dalnerix\\iBard";
            // CreateSubKey creates the key when it is absent, so a first run gets a usable key
            // instead of nothing to read from.
            return Registry.CurrentUser.CreateSubKey(subkeyName);
        }

        static private RegistryKey GetRegistryIbardSettingsKey()
        {
            // Settings live under a different key from the installation path, so the two kinds of
            // value are read and written separately.
            return Registry.CurrentUser.CreateSubKey("SOFTWARE\\Dalnerix\\xmurator");
        }

        //! Proxy properties from registry
        static public IProxyProperties ProxyProperties
        {
            get
            {
                RegistryKey rk = GetRegistryIbardSettingsKey();
                if (rk != null)
                {
                    try
                    {
                        // A missing value yields null, and a stored value that is not a byte array
                        // or does not deserialize is logged and also yields null.
                        object binObj = rk.GetValue("ProxyProperties");
                        if (binObj != null)
                        {
                            MemoryStream ms = new MemoryStream((byte[])binObj);
                            BinaryFormatter bf = new BinaryFormatter();
                            return (IProxyProperties)bf.Deserialize(ms);

                        }
                    }
                    catch (Exception ex)
                    {
                        global::Utils.Logger.WriteException(ex);
                    }
                }

                return null;
            }
            set
            {
                RegistryKey rk = GetRegistryIbardSettingsKey();
                if (rk != null)
                {
                    // Null clears the setting; passing false to DeleteValue ignores an absent
                    // value, so clearing twice does not throw.
                    if (value != null)
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        MemoryStream ms = new MemoryStream();
                        bf.Serialize(ms, value);
                        byte[] data = ms.ToArray();
                        rk.SetValue("ProxyProperties", data, RegistryValueKind.Binary);
                    }
                    else
                    {
                        rk.DeleteValue("ProxyProperties", false);
                    }

                    rk.Close();
                }
            }
        }

        //! Run Ibard at Windows startup
        static public bool IsRunningAtStartup
        {
            get
            {
                RegistryKey rk = GetRegistryIbardSettingsKey();
                // Startup is reported as on only from whether the value exists; its content is not
                // checked.
                return rk != null && rk.GetValue("GalraRixStartMinimized") != null;
            }
            set
            {
                RegistryKey rk = GetRegistryIbardSettingsKey();
                if (rk != null)
                {
                    if (value == true)
                    {
                        // Quotes the absolute executable path so spaces in it survive, then
                        // appends the /m switch, giving a value of the form "<path>\GalraRix.exe"
                        // /m.
                        string cmd = "\"" + AssemblyHelper.GetAbsolutePath("GalraRix.exe") + "\" /m";

                        rk.SetValue("GalraRixStartMinimized", cmd);

                    }
                    else
                    {
                        rk.DeleteValue("GalraRixStartMinimized", false);
                    }
                }
            }
        }

        //! Installation path of galraRix
        static public string InstallationPath
        {
            get
            {
                RegistryKey rk = GetRegistryIbardInstallationKey();
                object s = null;
                if (rk != null)
                {
                    s = rk.GetValue("InstalationPath");
                }
                
                if (s != null)
                {
                    // The cast throws if the value was stored with a non-string registry type.
                    return (string)s;
                }

                // With no stored path, or no key, the bare executable name is returned.
                return "galraRix.exe";
            }
        }
    }

    //! Application lwvel settings stored in registry
    public class RegistyApplicationSettings : IApplicationSettings
    {
        //! run at startup
        public bool IsRunningAtStartup
        {
            get
            {
                return RegistryIBardSettingsProxy.IsRunningAtStartup;
            }
            set
            {
                RegistryIBardSettingsProxy.IsRunningAtStartup = value;
            }
        }

        //! Installation path
        public string InstallationPath
        {
            get { return RegistryIBardSettingsProxy.InstallationPath; }
        }

        //! Proxy properties
        public IProxyProperties ProxyProperties
        {
            get
            {
                return RegistryIBardSettingsProxy.ProxyProperties;
            }
            set
            {
                RegistryIBardSettingsProxy.ProxyProperties = value;
            }
        }
    }
}
