// Stand-in for the COM interop assembly IWshRuntimeLibrary (Windows Script Host), which is
// generated from a Windows type library and can't be had here. A small shim with only the
// members the client calls: it binds late to the "WScript.Shell" COM object, so it works where
// Windows Script Host is installed; elsewhere (Mono on Linux) creating the shell throws.
using System;
using System.Reflection;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// A shell link (.lnk) as Windows Script Host gives it; Save writes it to its file.
    /// </summary>
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    /// <summary>
    /// The Windows Script Host shell object ("WScript.Shell").
    /// </summary>
    public class WshShellClass
    {
        private readonly object _shell;

        public WshShellClass()
        {
            Type shellType = Type.GetTypeFromProgID("WScript.Shell");
            if (shellType == null)
                throw new PlatformNotSupportedException("COM class WScript.Shell is not registered on this machine.");
            _shell = Activator.CreateInstance(shellType);
        }

        /// <summary>
        /// Opens the shortcut at the path, or a new one if no file is there yet (as the COM
        /// method does); the result is an <see cref="IWshShortcut"/>.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            object link = _shell.GetType().InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, _shell, new object[] { PathLink });
            return new WshShortcut(link);
        }

        private sealed class WshShortcut : IWshShortcut
        {
            private readonly object _link;

            public WshShortcut(object link)
            {
                _link = link;
            }

            public string TargetPath
            {
                get { return (string)Get("TargetPath"); }
                set { Set("TargetPath", value); }
            }

            public string Description
            {
                get { return (string)Get("Description"); }
                set { Set("Description", value); }
            }

            public string IconLocation
            {
                get { return (string)Get("IconLocation"); }
                set { Set("IconLocation", value); }
            }

            public void Save()
            {
                _link.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, _link, null);
            }

            private object Get(string name)
            {
                return _link.GetType().InvokeMember(name, BindingFlags.GetProperty, null, _link, null);
            }

            private void Set(string name, object value)
            {
                _link.GetType().InvokeMember(name, BindingFlags.SetProperty, null, _link, new[] { value });
            }
        }
    }
}
