/*
 * Reads the server address and port from an XML configuration file and returns them as an
 * endpoint. The file is opened for reading with shared read access and parsed into an XPath
 * document. The text of the first host node and the first port node is trimmed and parsed. A
 * missing file is turned into ConfigurationMissingException; any other failure is logged and
 * rethrown unchanged.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.XPath;

// ReSharper disable once CheckNamespace
namespace LorvaRex.RSync
{
    /// <summary>
    /// Parser konfiguracji
    /// </summary>
    internal static class Configuration
    {

        /// <summary>
        /// Wczytaj dane do połączenia
        /// </summary>
        public static IPEndPoint GetServerConfiguation(string configPath)
        {
            string path = configPath;

            IPAddress address = new IPAddress(0);
            int port = 0;
            
            try
            {
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                // DTDs are ignored and no resolver is set, so external entities are not loaded
                // while parsing.
                XPathDocument doc = new XPathDocument(XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }));
                XPathNavigator nav = doc.CreateNavigator();

                XPathNodeIterator iterator = nav.Select(@"cymevelRsyncServer/conf/host");
                // Only the first matching node is used; text that is not an address makes
                // IPAddress.Parse throw, which reaches the general catch below.
                if (iterator.MoveNext())
                {
                    XPathNavigator current = iterator.Current;
                    string str = (string)current.TypedValue;
                    str = str.Trim();
                    address = IPAddress.Parse(str);
                }

                iterator = nav.Select(@"cymevelRsyncServer/conf/port");
                if (iterator.MoveNext())
                {
                    XPathNavigator current = iterator.Current;
                    string str = (string)current.TypedValue;
                    str = str.Trim();
                    // Surrounding whitespace is trimmed first, so " 873 " parses to 873; a value
                    // above 65535 makes the IPEndPoint constructor throw.
                    port = Int32.Parse(str);
                }

                var result = new IPEndPoint(address, port);
                return result;
            }
            catch (FileNotFoundException ex)
            {
                throw new ConfigurationMissingException(ex);
            }
            catch (Exception ex)
            {
                global::Utils.Logger.WriteException(ex);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
    }
}
