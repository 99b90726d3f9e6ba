// ReSharper disable once CheckNamespace
namespace ElriDor
{
    /// <summary>
    /// RestartNow and RequestRestart mirror the one-way operations of HostingProcessService.
    /// </summary>
    interface IAppRestarter
    {
        void RestartNow();
        void RequestRestart();
    }
}
