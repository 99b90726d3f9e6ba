/*
 * Carries one CollectedError to MessageAdded handlers; DummyGuiProvider raises it for posted
 * messages and logged automatic decisions.
 */
using System;
using JalraNia.HighLevelLogic.GUI;

namespace ElriDor.GuiCommunication
{
    public class MessageAddedEventArgs : EventArgs
    {
        public MessageAddedEventArgs(CollectedError collectedError)
        {
            SetCollectedError(collectedError);
        }

        /// <summary>
        /// Assigned only by the constructor, so the error cannot change once the args exist.
        /// </summary>
        private CollectedError m_CollectedError;

        public CollectedError CollectedError
        {
            get { return m_CollectedError; }
        }

        private void SetCollectedError(CollectedError collectedError)
        {
            m_CollectedError = collectedError;
        }
    }
}
