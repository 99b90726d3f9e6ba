using System;
using System.Runtime.Serialization;

namespace JalraNia.HighLevelLogic.Exceptions
{
	/// <summary>
	/// A folder or element name that the remote side does not accept (019's context-menu rename,
	/// 002's rename command throw it; 019's create-folder command reports it to the shell).
	/// </summary>
	[Serializable]
	public class InvalidFolderNameException : Exception
	{
		public InvalidFolderNameException(string name)
			: base(Language.Resource.SAF_InvalidFolderName + ": " + name)
		{
		}

		protected InvalidFolderNameException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// An element of that name already exists on the remote side (caught by 019's shell handlers).
	/// </summary>
	[Serializable]
	public class RemoteElementAlreadyExistException : Exception
	{
		public RemoteElementAlreadyExistException()
			: base(Language.Resource.LFS_ElementAlreadyExist)
		{
		}

		protected RemoteElementAlreadyExistException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// An element of that name already exists on the local drive (caught by 019's context-menu rename).
	/// </summary>
	[Serializable]
	public class LocalElementAlreadyExistException : Exception
	{
		public LocalElementAlreadyExistException()
			: base(Language.Resource.LFS_ElementAlreadyExist)
		{
		}

		protected LocalElementAlreadyExistException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// A folder cannot be added inside a synchronized folder (caught by 019's create-folder command).
	/// </summary>
	[Serializable]
	public class AddToSynchronizedDirectoryException : Exception
	{
		public AddToSynchronizedDirectoryException()
		{
		}

		protected AddToSynchronizedDirectoryException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}

namespace JalraNia.FunctionalSubsystems.Exceptions
{
	/// <summary>
	/// The folder whose children were asked for is gone (019's shell listing turns a missing folder
	/// into it; its handlers answer it with the directory-not-exists error).
	/// </summary>
	[Serializable]
	public class ParentNotFoundException : Exception
	{
		public ParentNotFoundException(ulong parentId, Exception innerException)
			: base(Language.Resource.FSM_ParentNotFoundException + ": " + parentId, innerException)
		{
		}

		protected ParentNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
