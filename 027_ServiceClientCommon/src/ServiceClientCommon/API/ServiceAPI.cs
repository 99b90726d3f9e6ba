/*
 * AddTask hands over a task with no reply; ExecuteSynchronously returns a
 * SynchroniousTaskResponse.
 */
namespace ServiceClientCommon.API
{
	using System;

	public abstract class ServiceAPI : MarshalByRefObject
	{
		public abstract void AddTask(APITask task);

		public abstract SynchroniousTaskResponse ExecuteSynchronously(APITask task);
	}
}
