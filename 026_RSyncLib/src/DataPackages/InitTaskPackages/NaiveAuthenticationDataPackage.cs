namespace RSyncLib.DataPackages.InitTaskPackages
{
	/// <summary>
	/// Signs a connection in as the machine: the machine SID goes where the user id hash goes, with
	/// the naive password beside it.
	/// </summary>
	public class NaiveAuthenticationDataPackage : AuthorizationDataPackage
	{
		public NaiveAuthenticationDataPackage(RawPackage package)
			:
			base(package, PackageTypes.AUTHORIZE_NAIVE)
		{
		}

		public NaiveAuthenticationDataPackage(string machineSid, string naivePassword)
			:
			base(machineSid, naivePassword, PackageTypes.AUTHORIZE_NAIVE)
		{
		}
	}
}
