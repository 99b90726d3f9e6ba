/*
 * Declares the WCF service contract for talking to the hosting process: reading and setting the
 * auto-download flag, reading the major upgrade path, asking for a restart or an immediate check
 * and download, and fetching the updater state. Each operation has an explicit action name, so
 * renaming a method leaves the message it maps to unchanged. Three operations are one-way, while
 * the others wait for a reply. ConfigurationName is the key WCF uses to find this contract's
 * endpoint in configuration.
 */
namespace ElriDor.IPC
{
    /// <summary>
    /// Proxy interface.
    /// </summary>
    // ReSharper disable once CheckNamespace
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService", ConfigurationName="IPC.HostingProcessService")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface HostingProcessService
    {
        /// <summary>
        /// Two-way although it returns void, so the call blocks until the service replies and a
        /// service-side fault reaches the caller.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/set_AutoDownload", ReplyAction="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/set_AutoDownloadResponse")]
        void set_AutoDownload(bool value);
        
        /// <summary>
        /// Reads back the flag that set_AutoDownload writes; the pair acts as one property split
        /// into two operations.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/get_AutoDownload", ReplyAction="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/get_AutoDownloadResponse")]
        bool get_AutoDownload();
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/get_MajorUpgradePath", ReplyAction="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/get_MajorUpgradePathResponse")]
        string get_MajorUpgradePath();
        
        /// <summary>
        /// One-way: the call returns once the message is sent, so no reply or fault comes back from
        /// the service.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/RequestRestart")]
        void RequestRestart();
        
        /// <summary>
        /// Sent one-way like RequestRestart, so the caller cannot learn from the call whether the
        /// restart happened.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/RestartNow")]
        void RestartNow();
        
        [global::System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/CheckAndDownloadNow")]
        void CheckAndDownloadNow();
        
        /// <summary>
        /// Returns AutoUpdaterState, a different type from the HostingProcessState enum.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/GetState", ReplyAction="http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService/HostingProcessServi" +
            "ce/GetStateResponse")]
        AutoUpdaterState GetState();
    }
}
