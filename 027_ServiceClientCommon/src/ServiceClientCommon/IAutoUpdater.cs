/*
 * Update contract: state snapshot, auto-download switch, immediate check, major version path.
 */
namespace ServiceClientCommon
{
	public interface IAutoUpdater
	{
		AutoupdaterState AutoUpdaterState { get; }

		bool AutoDownloadNewVersion { get; set; }

		void CheckAndDownloadNow();
		string MajorVersionPath { get; }
	}
}
