/*
 * Serializable flags for facade login and shell start, plus an untyped token.
 */
namespace ServiceClientCommon
{
	using System;
	using JalraNia.HighLevelLogic;
	using JalraNia.RemoteCommunication;

	[Serializable]
	public class ServiceState
	{
		public bool FacadeIsLogged { get; set; }

		public bool ServiceShellStarted{ get; set; }

		public object Token { get; set; }
	}
}
