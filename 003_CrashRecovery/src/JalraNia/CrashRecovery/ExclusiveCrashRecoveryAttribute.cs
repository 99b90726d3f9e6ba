using System;

namespace JalraNia.CrashRecovery
{
	/// <summary>
	/// Informs crash recovery manager that this component 
	/// is responsible for sequential file(s). In other words
	/// rereading of data is required
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ExclusiveCrashRecoveryAttribute : Attribute
	{
		/// <summary>
		/// Returns attribute value for a particular type
		/// </summary>
		/// <returns>returns null if no attribute is defined</returns>
		public static ExclusiveCrashRecoveryAttribute GetAttributeValue(Type type)
		{
			// Passing false ignores attributes inherited from base classes, so only the exact type
			// counts.
			object[] attributes = type.GetCustomAttributes(typeof(ExclusiveCrashRecoveryAttribute), false);

			// The class usage allows at most one instance, so the first match is the only one.
			if (attributes.Length > 0)
				return (ExclusiveCrashRecoveryAttribute)attributes[0];
			else
				return null;
		}
	}
}
