using System.Runtime.Serialization;

namespace galraRix.Bootstrapper.Service
{
    /// <summary>
    /// State of the update cycle, sent in AutoUpdaterState. Its data contract namespace is this
    /// CLR namespace, which 012's ElriDor.IPC.HostingProcessState names; members go by name.
    /// </summary>
    [DataContract]
    public enum HostingProcessState
    {
        [EnumMember]
        None,

        [EnumMember]
        Idle,

        [EnumMember]
        Downloading,

        [EnumMember]
        Activating,

        [EnumMember]
        VActivated,

        [EnumMember]
        MActivated,

        [EnumMember]
        VersionAvaliable,
    }
}
