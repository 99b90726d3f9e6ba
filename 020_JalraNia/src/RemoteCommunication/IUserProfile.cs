/*
 * A settable user profile. It holds identity and contact fields, avatar and logo bytes, company
 * and address fields, account type, size, usage and expiration, notification settings, and a
 * partner flag.
 */
using System;

namespace JalraNia.RemoteCommunication
{
	public interface IUserProfile
	{
		String Login { get; set; }
		String Email { get; set; }
		String Name { get; set; }
		String Surname { get; set; }
		String Website { get; set; }

		/// <summary>
		/// Avatar and Logo hold raw bytes, each paired with an Int64 modification date further
		/// down.
		/// </summary>
		byte[] Avatar { get; set; }
		byte[] Logo { get; set; }

		Boolean IsCorporate { get; set; }
		String CompanyName { get; set; }
        String NIP { get; set; }
        String PostCode { get; set; }
        String City { get; set; }
        String Country { get; set; }
		String Area { get; set; }
		String Address { get; set; }
		String Street { get; set; }
		String HouseNumber { get; set; }
		String Phone { get; set; }
		DateTime BirthDate { get; set; }
		String AccountTypeName { get; set; }
		String AccountTypeDescription { get; set; }
		Int64 AccountSize { get; set; }
		DateTime ExpirationDate { get; set; }
		Int64 DiskUsage { get; set; }
		String ReceiveEmailFromClients { get; set; }
		String PartnerNotifications { get; set; }
		Int64 AvatarModificationDate { get; set; }
		Int64 LogoModificationDate { get; set; }
		bool HasPartner { get; set; }
	}
}
