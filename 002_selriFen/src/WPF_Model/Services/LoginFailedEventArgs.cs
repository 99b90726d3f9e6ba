/*
 * Extends the login event arguments with the exception that made a login fail, and passes the
 * credentials and the set-default flag to the base class.
 */
using System;
using JalraNia.RemoteCommunication;

namespace selriFen.WPF_Model.Services
{
    public class LoginFailedEventArgs : LogingEventArgs
    {
        readonly Exception _exceptionRaised;

        public LoginFailedEventArgs(Exception exceptionRaised, ISidCredentials sidCredentials, bool setDefault)
            : base(sidCredentials, setDefault)
        {
            _exceptionRaised = exceptionRaised;
        }

        public Exception ExceptionRaised
        {
            get { return _exceptionRaised; }
        }
    }
}
