/*
 * Serializable group profile made of eight strings: area, city, company, country, nip, phone,
 * postal code and street. The constructor hands each argument to its private setter, and only
 * getters are public, so the values stay fixed after construction. No value is checked, so null or
 * empty strings are stored as they come. CSMProfile builds one from the raw profile's group
 * section.
 */
namespace JalraNia.RemoteCommunication.CSM
{
	using System;

	[Serializable]
	public class CSMGroup : ICSMGroupProfile
	{
		/// <summary>
		/// All eight parameters are strings, so a call that swaps two arguments still compiles;
		/// CSMProfile passes the group fields in exactly this order.
		/// </summary>
		public CSMGroup(string area, string city, string company, string country, string nip, string phone, string postalCode, string street)
		{
			SetArea(area);
			SetCity(city);
			SetCompany(company);
			SetCountry(country);
			SetNip(nip);
			SetPhone(phone);
			SetPostalCode(postalCode);
			SetStreet(street);
		}

		private string _area;

		private string _city;

		private string _company;

		private string _country;

		private string _nip;

		private string _phone;

		private string _postal_code;

		private string _street;

		public string Area => _area;

		private void SetArea(string area) => _area = area;

		public string City => _city;

		private void SetCity(string city) => _city = city;

		public string Company => _company;

		private void SetCompany(string company) => _company = company;

		public string Country => _country;

		private void SetCountry(string country) => _country = country;

		public string Nip => _nip;

		private void SetNip(string nip) => _nip = nip;

		public string Phone => _phone;

		private void SetPhone(string phone) => _phone = phone;

		public string PostalCode => _postal_code;

		private void SetPostalCode(string postal_code) => _postal_code = postal_code;

		public string Street => _street;

		private void SetStreet(string street) => _street = street;
	}
}
