/*
 * Returns the configured theme name, rereading theme.config beside the entry assembly on every
 * access and taking the value attribute of the first appSettings add element keyed ThemeName. Any
 * exception is logged rather than thrown.
 */
using System;
using System.Reflection;
using System.Xml.XPath;
using Utils;

namespace ThemesCommon
{
    public class Utilities
    {
        private static readonly string DEFAULT_THEME_NAME = "Default";

        public static string CurrentThemeName => ReadConfigThemeName();

        private static string ReadConfigThemeName()
        {
            string themeName = null;
            try
            {
                Assembly assembly = Assembly.GetEntryAssembly();
                string configFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(assembly.Location), "theme.config");

                var xDocument = new XPathDocument(configFilePath);
                XPathNavigator xNav = xDocument.CreateNavigator();
                XPathNodeIterator xIter = xNav.Select(xNav.Compile("/appSettings/add[@key='ThemeName']"));
                xIter.MoveNext();

                themeName = xIter.Current.GetAttribute("value", "");
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            // Null after a logged failure and an empty attribute both fall back to Default.
            if (string.IsNullOrEmpty(themeName))
                themeName = DEFAULT_THEME_NAME;

            return themeName;
        }
    }
}
