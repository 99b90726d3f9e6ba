namespace RSyncLib.DataPackages.InitTaskPackages
{
	/// <summary>
	/// Base of the packages that sign a connection in with a user id hash and a password. Body:
	/// the two strings in that order; derived packages append their fields after them.
	/// </summary>
	public abstract class AuthorizationDataPackage : DataPackage
	{
		#region - Declarations -

		string _userIdHash;

		string _userPassword;

		#endregion

		#region - Constructors -

		protected AuthorizationDataPackage(RawPackage package, PackageTypes packageType)
			:
			base(packageType)
		{
			ThrowIfPackageTypeDiffers(package);
			parseRecievedData(package);
		}

		protected AuthorizationDataPackage(string userIdHash, string userPassword, PackageTypes packageType)
			:
			base(packageType)
		{
			_userIdHash = userIdHash;
			_userPassword = userPassword;
		}

		#endregion

		#region - Methods -

		/// <summary>
		/// Called from the parsing constructor; an override reads its own fields after calling
		/// this.
		/// </summary>
		protected virtual void parseRecievedData(RawPackage package)
		{
			_userIdHash = package.ReadString();
			_userPassword = package.ReadString();
		}

		internal override RawPackage GetRawPackage()
		{
			RawPackage package = new RawPackage((System.UInt16)PackageType);
			package.WriteString(_userIdHash);
			package.WriteString(_userPassword);
			return package;
		}

		#endregion

		#region - Properties -

		public string UserIdHash
		{
			get { return this._userIdHash; }
		}

		public string UserPassword
		{
			get { return this._userPassword; }
		}

		#endregion
	}
}
