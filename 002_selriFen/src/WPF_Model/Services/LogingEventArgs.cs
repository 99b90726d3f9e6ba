/*
 * Base event arguments for login events. They carry the credentials in use and whether that
 * profile should become the default, both set by the constructor and writable through properties.
 */
using System;
using JalraNia.RemoteCommunication;

namespace selriFen.WPF_Model.Services
{
    public class LogingEventArgs : EventArgs
    {
        private bool _setDefault;
        private ISidCredentials _sidCredentials;

        public bool SetDefault
        {
            get { return _setDefault; }
            set { _setDefault = value; }
        }

        public ISidCredentials SidCredentials
        {
            get { return _sidCredentials; }
            set { _sidCredentials = value; }
        }

        public LogingEventArgs(ISidCredentials sidCredentials, bool setDefault)
        {
            _sidCredentials = sidCredentials;
            _setDefault = setDefault;
        }
    }
}
