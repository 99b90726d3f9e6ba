/*
 * An exception that carries the address which failed to open. Its message is the localized error
 * text followed by ": " and the address, and the underlying exception is kept as InnerException.
 */
using System;
using selriFen.Properties;

namespace selriFen.WPF_Model.Services
{
    public class OpenLinkFailedException : Exception
    {
        private string _address;

        public OpenLinkFailedException(string address, Exception ex)
            : base(String.Format("{0}: {1}", Resources.LOF_ErrorOpeningBrowser, address), ex)
        {
            this._address = address;
        }

        public string Address
        {
            get 
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }
    }
}
