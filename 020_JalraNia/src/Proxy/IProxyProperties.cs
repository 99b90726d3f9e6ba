
namespace JalraNia.Proxy
{
	/// <summary>
	/// Class holding proxy settings common for both SSO and EventServer acknowledge client.
	/// </summary>
	public interface IProxyProperties
	{
		/// <summary>
		/// Only meaningful when IsProxed is set; then UserAuth and PasswordAuth hold the
		/// credentials.
		/// </summary>
		bool IsAuthenticationRequired { get; set; }
		bool IsProxed { get; set; }
		string PasswordAuth { get; set; }
		string ProxyHost { get; set; }
		/// <summary>
		/// Must be a valid TCP port between 1 and 65535 whenever IsProxed is set.
		/// </summary>
		int ProxyPort { get; set; }
		string UserAuth { get; set; }
	}
}
