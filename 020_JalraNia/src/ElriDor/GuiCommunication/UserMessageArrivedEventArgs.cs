/*
 * Carries an IUserMessage to UserMessageArrived handlers; DummyGuiProvider's
 * ShowUserMessagesWindow raises it instead of opening a window.
 */
using System;
using JalraNia.RemoteCommunication;

namespace ElriDor.GuiCommunication
{
    public class UserMessageArrivedEventArgs : EventArgs
    {
        public UserMessageArrivedEventArgs(IUserMessage message)
        {
            SetMessage(message);
        }

        private IUserMessage m_Message;

        public IUserMessage Message
        {
            get { return m_Message; }
        }

        private void SetMessage(IUserMessage message)
        {
            m_Message = message;
        }
    }
}
