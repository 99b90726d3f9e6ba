/*
 * Read-only user profile of contact strings plus a flag for receiving email from clients.
 */
using System;

namespace JalraNia.RemoteCommunication.CSM
{
    public interface ICSMUserProfile
    {
        String Phone { get; }
        String Email { get; }
        String NameAndSurname { get; }
        String PartnerEmail { get; }
        bool ReceiveEmailFromClients { get; }
    }
}
