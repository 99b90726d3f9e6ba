/*
 * Passed by reference over remoting, so callers can show the main window or shut down.
 */
using System;

namespace ServiceClientCommon.API
{
	public abstract class IClientActivator: MarshalByRefObject
	{
		public abstract void ShowMainWindow();
		public abstract void Shutdown();
	}
}
