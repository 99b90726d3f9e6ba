/*
 * Settings of one synchronization root: local folder, remote target, schedule, filter, VSS,
 * database id, credentials, two-way sync and hashsum flags.
 */
using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
	public interface ISynchronizationRoot : IBackupTask
	{
		IBardLocalPath LocalPath { get; }
		IBardVisualRemotePath TargetRemotePath { get; }

		long? ScheduleID { get; set; }
		long FilterID { get; set; }

		bool ForceVSS { get; set; }
		long? DatabaseID { get; set; }

		int? CredentialsId { get; set; }

		bool TwoWaySync { get; set; }

		bool ForceHashsum { get; set; }
	}
}
