using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;

namespace LorvaRex.TransferTasksManagement {
    internal class UploadSessionStoppedEventArgs : EventArgs {

        /// <summary>
        /// True means the stop came from the user; false means it came from an error.
        /// </summary>
        public UploadSessionStoppedEventArgs(bool userOrErrorCall) {
            this.UserOrErrorCall = userOrErrorCall;
        }
        //True when stop was by user
        //False when stop was due to error
        public bool UserOrErrorCall { get; set; }        
    }
}
