/*
 * Lists the states of the hosting process as a data contract enum, so its values can cross the
 * service boundary under the name HostingProcessState.
 */
namespace ElriDor.IPC
{
    /// <summary>
    /// Represents hosting process (IBARDUpdater) state.
    /// </summary>
    // ReSharper disable once CheckNamespace
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="HostingProcessState", Namespace="http://schemas.datacontract.org/2004/07/galraRix.Bootstrapper.Service")]
    public enum HostingProcessState
    {        
        /// <summary>
        /// None is the enum's default value, so a state that was never set reads as None.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        None,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Idle,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Downloading,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Activating,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        VActivated,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        MActivated,
        
        /// <summary>
        /// Values travel by their member names, so renaming this or any other member changes what
        /// the other side receives.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        VersionAvaliable,
    }
}
