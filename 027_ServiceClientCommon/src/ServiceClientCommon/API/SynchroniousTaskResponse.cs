/*
 * Serializable success flag plus result object returned by ServiceAPI.ExecuteSynchronously.
 */
namespace ServiceClientCommon.API
{
	using System;

	[Serializable]
	public class SynchroniousTaskResponse
	{
		public bool TaskResult { get; set; }

		public object Response { get; set; }
	}
}
