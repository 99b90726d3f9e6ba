/*
 * Serializable exception that carries a transfer group's Guid; the Guid can only be set from
 * inside the class.
 */
using System;

namespace JalraNia.RemoteCommunication.Exceptions
{
	[Serializable]
	public class TransferGroupNotFoundException : Exception
	{
		private Guid _guid;

		public Guid Guid => _guid;

		private void SetGuid(Guid guid) => _guid = guid;
	}
}
