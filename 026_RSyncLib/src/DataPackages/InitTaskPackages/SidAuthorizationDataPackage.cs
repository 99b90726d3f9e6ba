/*
 * Extends an authorization package with a user SID string, which is written after the base fields
 * and read back from the same position, so both directions must keep that order.
 */
namespace RSyncLib.DataPackages.InitTaskPackages
{
	public class SidAuthorizationDataPackage : AuthorizationDataPackage
	{
		#region - Declarations -

		string _userSid;

		#endregion

		#region - Constructors -

		/// <summary>
		/// Protected overloads let derived packages reuse this layout under their own package type.
		/// </summary>
		protected SidAuthorizationDataPackage(RawPackage package, PackageTypes packageType)
			:
			base(package, packageType)
		{
		}

		public SidAuthorizationDataPackage(RawPackage package)
			:
			this(package, PackageTypes.AUTHORIZE_USER_SID)
		{
		}

		protected SidAuthorizationDataPackage(string userIdHash, string userPassword, string userSid, PackageTypes packageType)
			:
			base(userIdHash, userPassword, packageType)
		{
			_userSid = userSid;
		}

		public SidAuthorizationDataPackage(string userIdHash, string userPassword, string userSid)
			:
			this(userIdHash, userPassword, userSid, PackageTypes.AUTHORIZE_USER_SID)
		{
		}

		#endregion

		#region - Methods -

		protected override void parseRecievedData(RawPackage package)
		{
			// The base fields come first in the stream, so the SID is read only after they are
			// consumed.
			base.parseRecievedData(package);

			_userSid = package.ReadString();
		}

		internal override RawPackage GetRawPackage()
		{
			// Appending after the base payload matches the read order in parseRecievedData.
			RawPackage package = base.GetRawPackage();
			package.WriteString(_userSid);
			return package;
		}

		#endregion

		#region - Properties -

		public string UserSid
		{
			get { return this._userSid; }
		}

		#endregion
	}
}
