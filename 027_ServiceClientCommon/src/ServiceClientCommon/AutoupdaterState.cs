namespace ServiceClientCommon
{
	using System;

	/// <summary>
	/// Values are implicit, None = 0 to VersionAvaliable = 6. Inserting a member shifts the later
	/// values and the aliases with them. ToString on an aliased value may return either name.
	/// </summary>
	public enum DownloaderState
	{
		None,
		Idle,
		Downloading,
		Activating,
		VActivated,
		MActivated,
		VersionAvaliable,

		// The client's names for the same states (012 converts by the names above).
		Running = Downloading,
		RestartRequired = VersionAvaliable,
		MajorVersionAvailable = MActivated,
	}

	/// <summary>
	/// NewestVersion is null until assigned.
	/// </summary>
	[Serializable]
	public class AutoupdaterState
	{
		public int DownloadProgress { get; set; }

		public Version NewestVersion { get; set; }

		public DownloaderState DownloaderState { get; set; }
	}
}
