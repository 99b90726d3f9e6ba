/*
 * Event arguments that hold the IRemoteAction itself, so CurrentProgress reads the action's
 * Progress each time it is asked rather than returning a value frozen when the event was raised.
 */
namespace JalraNia.RemoteCommunication.Actions
{
    using System;

    public class ProgressChangedEventArgs : EventArgs
    {
        private IRemoteAction progressedAction;

        public ProgressChangedEventArgs(IRemoteAction progressedAction)
        {
            this.progressedAction = progressedAction;
        }

        public float CurrentProgress
        {
            get
            {
                return this.progressedAction.Progress;
            }
        }
    }
}
