/*
 * Supplies named, localized message strings for transfer failures, cancellation, success and
 * queueing. Each value is fetched through Language.Static.getstr with a key made of a fixed prefix
 * and the field's own name.
 */
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// These are static field initializers, so all lookups run together the first time any member
	/// of the class is touched. A lookup that throws there makes the whole type unusable, with a
	/// TypeInitializationException.
	/// </summary>
	public static class TransferEventIds
	{
		/// <summary>
		/// The fields are not readonly, so any code can overwrite a message at run time, and later
		/// reads return the assigned value rather than a fresh lookup.
		/// </summary>
		public static string FileLocallyNotExist = Language.Static.getstr("e_TransferEventIds.FileLocallyNotExist");

		public static string DirectoryLocallyNotExists = Language.Static.getstr("e_TransferEventIds.DirectoryLocallyNotExists");

		public static string UncategorizedException = Language.Static.getstr("e_TransferEventIds.UncategorizedException");

		public static string LocalFileAccessProblem = Language.Static.getstr("e_TransferEventIds.LocalFileAccessProblem");

		public static string UserCancelledTransfer = Language.Static.getstr("e_TransferEventIds.UserCancelledTransfer");

		public static string CannotObtainRemoteDataForParentElement = Language.Static.getstr("e_TransferEventIds.CannotObtainRemoteDataForParentElement");

		public static string TransferSucceeded = Language.Static.getstr("e_TransferEventIds.TransferSucceeded");

		public static string BackupRecovered = Language.Static.getstr("e_TransferEventIds.BackupRecovered");

		public static string BackupStarted = Language.Static.getstr("e_TransferEventIds.BackupStarted");

		public static string ConnectionLost = Language.Static.getstr("e_TransferEventIds.ConnectionLost");

		public static string ProxyError = Language.Static.getstr("e_TransferEventIds.ProxyError");

		public static string VSSNotEnoughResource = Language.Static.getstr("e_TransferEventIds.VSSNotEnoughResource");

		public static string VSSOtherProblem = Language.Static.getstr("e_TransferEventIds.VSSOtherProblem");

		public static string RSyncProblem = Language.Static.getstr("e_TransferEventIds.RSyncProblem");

		public static string AnotherTransferProblem = Language.Static.getstr("e_TransferEventIds.AnotherTransferProblem");

		public static string TransferOmitted = Language.Static.getstr("e_TransferEventIds.TransferOmitted");

		public static string TransferEnqueued = Language.Static.getstr("e_TransferEventIds.TransferEnqueued");

		public static string AnotherDbBackupUnderProgress = Language.Static.getstr("e_TransferEventIds.AnotherDbBackupUnderProgress");

		public static string LogCorrupted = Language.Static.getstr("e_TransferEventIds.LogCorrupted");

		public static string EncryptionKeyNotFound = Language.Static.getstr("e_TransferEventIds.EncryptionKeyNotFound");

		public static string QuotaExceeded = Language.Static.getstr("e_TransferEventIds.QuotaExceeded");

		public static string EngineHasZIPTroubles = Language.Static.getstr("e_TransferEventIds.EngineHasZIPTroubles");
	}
}
