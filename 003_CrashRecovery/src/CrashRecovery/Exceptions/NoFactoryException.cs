/*
 * Exception that carries a message plus either an ICrashRecoveryInfo or a Type, depending on which
 * constructor was used; the other field stays null.
 */
using JalraNia.CrashRecovery;
using System;

namespace CrashRecovery.Exceptions
{
	[Serializable]
	public class NoFactoryException : CrashRecoveryException
	{
		#region Private data members

		private ICrashRecoveryInfo info;

		private Type type;

		#endregion Private data members

		#region Constructors

		public NoFactoryException(string message, ICrashRecoveryInfo info) : base(message)
		{
			this.info = info;
		}

		public NoFactoryException(string message, Type type) : base(message)
		{
			this.type = type;
		}

		#endregion Constructors

		#region Public properties

		/// <summary>
		/// Returns null when the exception was built with the Type constructor.
		/// </summary>
		public ICrashRecoveryInfo Info
		{
			get{ return this.info; }
		}

		#endregion Public properties
	}
}
