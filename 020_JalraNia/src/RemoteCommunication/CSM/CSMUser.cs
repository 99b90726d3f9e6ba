/*
 * Serializable user profile holding a phone number, an email, a name-and-surname string, a partner
 * email and a flag for receiving email from clients. Every value is set once in the constructor
 * through a private setter and exposed by a read-only property. CSMProfile creates it from the raw
 * user section. None of the values is checked.
 */
namespace JalraNia.RemoteCommunication.CSM
{
	using System;

	[Serializable]
	public class CSMUser : ICSMUserProfile
	{
		/// <summary>
		/// The four string parameters can be swapped by mistake without a compile error; CSMProfile
		/// passes them in this order.
		/// </summary>
		public CSMUser(string phone, string email, string nameAndSurname, string partnerEmail, bool receiveEmailFromClients)
		{
			SetPhone(phone);
			SetEmail(email);
			SetNameAndSurname(nameAndSurname);
			SetPartnerEmail(partnerEmail);
			// A bool has no null state, so this flag is always either true or false.
			SetReceiveEmailFromClients(receiveEmailFromClients);
		}

		private string _phone;

		private string _email;

		private string _name_and_surname;

		private string _partner_email;

		private bool _recive_email_from_clients;

		public string Phone => _phone;

		private void SetPhone(string phone) => _phone = phone;

		public string Email => _email;

		private void SetEmail(string email) => _email = email;

		public string NameAndSurname => _name_and_surname;

		private void SetNameAndSurname(string name_and_surname) => _name_and_surname = name_and_surname;

		public string PartnerEmail => _partner_email;

		private void SetPartnerEmail(string partner_email) => _partner_email = partner_email;

		public bool ReceiveEmailFromClients => _recive_email_from_clients;

		private void SetReceiveEmailFromClients(bool recive_email_from_clients) => _recive_email_from_clients = recive_email_from_clients;
	}
}
