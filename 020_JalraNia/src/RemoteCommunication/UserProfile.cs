/*
 * Holds a user's account and contact details as plain read-write properties behind IUserProfile.
 * Every member stores exactly what it is given, with no checks or conversions. Until assigned,
 * strings and arrays are null, numbers are zero, flags are false and dates are DateTime.MinValue.
 */
namespace JalraNia.RemoteCommunication
{
   using System;

   /// <summary>
   /// Enables .NET runtime serialization, which writes every instance field, including the hidden
   /// backing fields of the auto-properties below. Renaming or retyping any field therefore changes
   /// the serialized form.
   /// </summary>
   [Serializable]
   public class UserProfile : IUserProfile
   {
      private string _login;
      private string _email;
      private byte[] _avatar;
      private string _accountTypeName;
      /// <summary>
      /// This is a plain long with no unit conversion, so an unset profile reports 0.
      /// </summary>
      private long _accountSize;
      /// <summary>
      /// An unset date keeps DateTime.MinValue, and readers cannot tell that apart from an explicit
      /// minimum date.
      /// </summary>
      private DateTime _expirationDate;
      private bool _isCorporate;
      private string _name;
      private string _surname;
      private string _companyName;
      private string _nip;
      private string _street;
      private string _houseNumber;
      private string _postCode;
      private string _city;
      private string _country;
      private string _phone;
      private DateTime _birthDate;

      public string Login
      {
         get { return _login; }
         set { _login = value; }
      }

      public string Email
      {
         get { return _email; }
         set { _email = value; }
      }

      public byte[] Avatar
      {
         // Returns the stored array itself, so a caller who edits its bytes also changes the
         // profile's avatar. Setting null is allowed.
         get { return _avatar; }
         set { _avatar = value; }
      }

      public string AccountTypeName
      {
         get { return _accountTypeName; }
         set { _accountTypeName = value; }
      }

      public long AccountSize
      {
         get { return _accountSize; }
         set { _accountSize = value; }
      }

      public DateTime ExpirationDate
      {
         get { return _expirationDate; }
         set { _expirationDate = value; }
      }

      public bool IsCorporate
      {
         get { return _isCorporate; }
         set { _isCorporate = value; }
      }

      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      public string Surname
      {
         get { return _surname; }
         set { _surname = value; }
      }

      public string CompanyName
      {
         get { return _companyName; }
         set { _companyName = value; }
      }

      public string NIP
      {
         get { return _nip; }
         set { _nip = value; }
      }

      public string Street
      {
         get { return _street; }
         set { _street = value; }
      }

      public string HouseNumber
      {
         get { return _houseNumber; }
         set { _houseNumber = value; }
      }

      public string PostCode
      {
         get { return _postCode; }
         set { _postCode = value;}
      }

      public string City
      {
         get { return _city; }
         set { _city = value; }
      }

      public string Country
      {
         get { return _country; }
         set { _country = value; }
      }

      public string Phone
      {
         get { return _phone; }
         set { _phone = value; }
      }

      public DateTime BirthDate
      {
         get { return _birthDate; }
         set { _birthDate = value; }
      }

      // Members the interface gained after this class was written.
      public string Website { get; set; }
      /// <summary>
      /// As with Avatar, the array reference is handed out and stored without copying.
      /// </summary>
      public byte[] Logo { get; set; }
      public string Area { get; set; }
      public string Address { get; set; }
      public string AccountTypeDescription { get; set; }
      public long DiskUsage { get; set; }
      public string ReceiveEmailFromClients { get; set; }
      public string PartnerNotifications { get; set; }
      /// <summary>
      /// Stored as a long rather than a DateTime, with no conversion here. Its meaning depends on
      /// whoever sets it.
      /// </summary>
      public long AvatarModificationDate { get; set; }
      public long LogoModificationDate { get; set; }
      public bool HasPartner { get; set; }
   }
}
