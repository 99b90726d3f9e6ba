/*
 * Serializable avatar made of raw bytes and a last-modified time. The constructor stores both
 * through private setters, so callers cannot replace either value after construction.
 */
namespace JalraNia.RemoteCommunication.CSM
{
	using System;

	[Serializable]
	public class Avatar : IAvatar
	{
		private byte[] _data;

		private DateTime _last_modified;

		public Avatar(byte[] data, DateTime lastModified)
		{
			SetData(data);
			SetLastModified(lastModified);
		}

		/// <summary>
		/// Returns the array that was stored, not a copy, so a caller that changes its elements
		/// changes this avatar's data.
		/// </summary>
		public byte[] Data => _data;

		private void SetData(byte[] new_data) => _data = new_data;

		public DateTime LastModified => _last_modified;

		private void SetLastModified(DateTime last_modified) => _last_modified = last_modified;
	}
}
