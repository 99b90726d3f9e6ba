/*
 * Event data holding one session string that callers can read but only this class can assign.
 */
namespace JalraNia.RemoteCommunication
{
   using System;

   public class SessionIdChangesEventArgs : EventArgs
   {
      private string _sessionId;

      public string SessionId
      {
         get { return _sessionId; }
         private set { _sessionId = value; }
      }
   }
}
