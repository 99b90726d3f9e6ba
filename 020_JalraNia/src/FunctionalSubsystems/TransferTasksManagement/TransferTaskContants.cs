/*
 * Holds one shared, read-only DateTime value, fixed when the type is initialized.
 */
using System;
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public class TransferTaskContants
	{
		public static readonly DateTime NullCompletionDate = new DateTime(1900, 1, 1, 1, 1, 1);
	}
}
