namespace ElriDor.IPC {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AutoUpdaterState", Namespace="http://schemas.datacontract.org/2004/07/galraRix.Bootstrapper.Service")]
    [System.SerializableAttribute()]
    public class AutoUpdaterState : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DownloadProgressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastCheckField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Version NewestVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ElriDor.IPC.HostingProcessState StateField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DownloadProgress {
            get {
                return this.DownloadProgressField;
            }
            set {
                if ((this.DownloadProgressField.Equals(value) != true)) {
                    this.DownloadProgressField = value;
                    this.RaisePropertyChanged("DownloadProgress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastCheck {
            get {
                return this.LastCheckField;
            }
            set {
                if ((this.LastCheckField.Equals(value) != true)) {
                    this.LastCheckField = value;
                    this.RaisePropertyChanged("LastCheck");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Version NewestVersion {
            get {
                return this.NewestVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.NewestVersionField, value) != true)) {
                    this.NewestVersionField = value;
                    this.RaisePropertyChanged("NewestVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ElriDor.IPC.HostingProcessState State {
            get {
                return this.StateField;
            }
            set {
                if ((this.StateField.Equals(value) != true)) {
                    this.StateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
