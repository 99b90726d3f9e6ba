/*
 * Read-only group profile of string fields: company, phone, Nip and a postal address split into
 * parts.
 */
namespace JalraNia.RemoteCommunication.CSM
{
    public interface ICSMGroupProfile
    {
        string Area { get; }
        string City { get; }
        string Company { get; }
        string Country { get; }
        string Nip { get; }
        string Phone { get; }
        string PostalCode { get; }
        string Street { get; }
    }
}
