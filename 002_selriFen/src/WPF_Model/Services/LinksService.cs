/*
 * Fetches the localized link URLs from the remote service administrator on first use and opens the
 * download page in the browser. Fetching is lazy and guarded by a lock. A failed fetch is logged
 * and tried again on the next read, while a successful one is cached for the rest of the service's
 * life.
 */
using System.Net.Sockets;
using IBardClient.WPF_Model;
using JalraNia.RemoteCommunication;
using selriFen.Helpers;
using selriFen.Properties;
using JalraNia.RemoteCommunication.Exceptions;
using ServiceClientCommon;
using Unity;
using Utils;
using IBardCore.Communication.WebServices;

namespace selriFen.WPF_Model.Services
{
    public class LinksService : ServiceBase
    {
        private readonly object _lockObject = new object();
        private IServiceAdministrator _serviceAdministrator;
        private IURLs _linkUrls;
        private bool _loadedFromWS = false;

        [InjectionMethod]
        public void Inject(IServiceAdministrator serviceAdministrator)
        {
            _serviceAdministrator = serviceAdministrator;
        }

        /// <summary>
        /// Only the not-found, remote and socket exceptions are logged and swallowed; other
        /// exception types reach the caller of LinkUrls. On failure, _loadedFromWS stays false and
        /// _linkUrls keeps its previous value.
        /// </summary>
        private void LoadLinkURLs()
        {
            try
            {
                var links = _serviceAdministrator.GetUrlsByLang();
                this._linkUrls = links;
                this._loadedFromWS = true;
            }
            catch (LinkURLsNotFoundException ex)
            {
                Logger.WriteException(ex);
            }
            catch (RemoteException ex)
            {
                Logger.WriteException(ex);
            }
            catch (SocketException ex)
            {
                Logger.WriteException(ex);
            }
        }

        public IURLs LinkUrls
        {
            get 
            {
                // The remote call runs inside the lock, so concurrent readers wait for one fetch
                // rather than each starting their own.
                lock (_lockObject)
                {
                    if (!_loadedFromWS)
                    {
                        LoadLinkURLs();
                    }
                    return _linkUrls;
                }// lock
            }
        }

        #region Implementation

        private void OpenBrowser(string address)
        {
            ProcessHelper.OpenBrowser(address);
        }

        /// <summary>
        /// Opens the download page of the application
        /// </summary>
        public void OpenDownloadVersionURL()
        {
            // LinkUrls can be null if no fetch has succeeded; then nothing is opened.
            var linkUrls = LinkUrls;
            if (linkUrls == null)
            {
                return;
            }
            // Opens the x86 agent download URL.
            OpenBrowser(linkUrls.Agentx86DownloadURL);
        }
        #endregion
    }
}
