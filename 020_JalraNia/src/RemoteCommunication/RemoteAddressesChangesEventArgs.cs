/*
 * Event data holding an array of address strings that callers can read but only this class can
 * assign.
 */
namespace JalraNia.RemoteCommunication
{
   using System;

   public class RemoteAddressesChangesEventArgs : EventArgs
   {
      private string[] _rsyncAddresses;

      public string[] RSyncAddresses
      {
         get { return _rsyncAddresses; }
         private set { _rsyncAddresses = value; }
      }
   }
}
