/*
 * Read-only partner profile holding the partner's email and company name.
 */
namespace JalraNia.RemoteCommunication.CSM
{
    public interface ICSMPartnerProfile
    {
        string PartnerEmail { get; }

        string CompanyName { get; }
    }
}
