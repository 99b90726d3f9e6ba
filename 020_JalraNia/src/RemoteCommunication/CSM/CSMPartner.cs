/*
 * Serializable partner profile holding a partner email and a company name. Both are set once in
 * the constructor through private setters and can only be read afterwards.
 */
namespace JalraNia.RemoteCommunication.CSM
{
	using System;

	[Serializable]
	public class CSMPartner : ICSMPartnerProfile
	{
		/// <summary>
		/// Neither argument is checked, so null or empty values are stored as given.
		/// </summary>
		public CSMPartner(string partnerEmail, string companyName)
		{
			SetPartnerEmail(partnerEmail);
			SetCompanyName(companyName);
		}

		private string _partner_email;

		private string _company_name;

		public string PartnerEmail => _partner_email;

		private void SetPartnerEmail(string partner_email) => _partner_email = partner_email;

		public string CompanyName => _company_name;

		private void SetCompanyName(string company_name) => _company_name = company_name;
	}
}
