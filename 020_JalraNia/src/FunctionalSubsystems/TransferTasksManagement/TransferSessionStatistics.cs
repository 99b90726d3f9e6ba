/*
 * Serializable value type pairing done and total counts, for files and for data volume, in one
 * transfer session; the constructor stores its four arguments unchanged, with no range or ordering
 * checks.
 */
using System;
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	[Serializable]
	public struct TransferSessionStatistics
	{
		public int TransferredFilesCount;

		public int TotalFilesCount;

		public long TransferredDataAmount;

		public long TotalDataAmount;

		public TransferSessionStatistics(int transferredFilesCount, int totalFilesCount, long transferredDataAmount, long totalDataAmount)
		{
			this.TransferredFilesCount = transferredFilesCount;
			this.TotalFilesCount = totalFilesCount;
			this.TransferredDataAmount = transferredDataAmount;
			this.TotalDataAmount = totalDataAmount;
		}
	}
}
