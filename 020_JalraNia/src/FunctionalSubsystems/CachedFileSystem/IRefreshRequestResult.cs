/*
 * Holds the outcome of a refresh request: a ManualResetEvent named Refreshed for waiting, plus
 * settable exception, ignored and changed values.
 */
using System;
using System.Threading;

namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    public interface IRefreshRequestResult
    {
        ManualResetEvent Refreshed { get; }
        Exception ExceptionRaised { get; set; }
        bool WasIgnored { get; set; }
        bool SomethingChanged { get; set; }
    }
}
