/*
 * Serializable mutable settings pair. ComputerName is stored in _domain_name, and
 * AllowRemoteLogout is stored in _allow_administrative_actions.
 */
namespace JalraNia.RemoteCommunication
{
	using System;

	[Serializable]
	public class RemoteUserSettings : IRemoteUserSettings
	{
		private string _domain_name;

		private bool _allow_administrative_actions;

		public string ComputerName
		{
			get
			{
				return _domain_name;
			}

			set
			{
				_domain_name = value;
			}
		}

		public bool AllowRemoteLogout
		{
			get
			{
				return _allow_administrative_actions;
			}

			set
			{
				_allow_administrative_actions = value;
			}
		}
	}
}
