using System;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using Utils.Chronic;

namespace IBardHighLevel
{
    /// <summary>
    /// Fetches the server's messages for the user while connected and shows each one in the
    /// interactive client.
    /// </summary>
    public class UserMessagesChronServant : ChronServant
    {
        private readonly IUserQueriesFacade _userQueriesFacade;
        private readonly IGuiDispatcher _guiDispatcher;

        public UserMessagesChronServant(IUserQueriesFacade userQueriesFacade, IGuiDispatcher guiDispatcher)
            : base(DateTime.UtcNow, TimeSpan.FromMinutes(5), ChronType.Connected, ServantRestDelayStrategy.FixedDelay, "UserMessagesChronServant")
        {
            _userQueriesFacade = userQueriesFacade;
            _guiDispatcher = guiDispatcher;
        }

        /// <summary>
        /// Shows the next message the server has queued, if there is one.
        /// </summary>
        public override void Serve()
        {
            IUserMessage message = _userQueriesFacade.GetNextUserMessage();
            if (message != null)
            {
                _guiDispatcher.GetGui(GuiProviderContext.InteractiveGui).ShowUserMessagesWindow(message);
            }
        }
    }
}
