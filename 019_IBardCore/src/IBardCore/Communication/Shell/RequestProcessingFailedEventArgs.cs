/*
 * Event data that carries the exception that made a request fail; the cause is set once in the
 * constructor and only read afterwards.
 */
using System;

namespace IBardCore.Communication.Shell
{
    public class RequestProcessingFailedEventArgs : EventArgs
    {
        readonly Exception m_cause;

        public RequestProcessingFailedEventArgs(Exception cause)
        {
            this.m_cause = cause;
        }
        
        public Exception FailureCause
        {
            get { return this.m_cause; }
        }
    }
}
