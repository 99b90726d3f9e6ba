using System;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    /// <summary>
    /// Interface used for providing updates about transferring progress to user.
    /// </summary>
    [ComVisible(true)]
    [Guid("F692013D-BFD8-4930-ADE9-B017035F9664")]
    public interface ITransferListener
    {
        /// <summary>
        /// Method called by API when upload or download progress change.
        /// </summary>
        /// <param name="transferEventArgs">Object containing information about sender and current upload or download progress.</param>
        void TransferModified(TransferModifiedEventArgs transferEventArgs);
    }
}
