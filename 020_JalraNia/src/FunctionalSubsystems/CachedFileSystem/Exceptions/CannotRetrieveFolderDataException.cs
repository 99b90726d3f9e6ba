using System;
using System.Runtime.Serialization;

namespace JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions
{
	/// <summary>
	/// A folder's contents could not be read from the server; the inner exception tells why.
	/// </summary>
	[Serializable]
	public class CannotRetrieveFolderDataException : Exception
	{
		public CannotRetrieveFolderDataException(Exception innerException)
			: base(Language.Resource.CFS_CannotRetrieveFolderDataException, innerException)
		{
		}

		protected CannotRetrieveFolderDataException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
