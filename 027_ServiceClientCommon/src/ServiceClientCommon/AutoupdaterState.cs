namespace ServiceClientCommon
{
	using System;

	public enum DownloaderState
	{
		None,
		Idle,
		Downloading,
		Activating,
		VActivated,
		MActivated,
		VersionAvaliable,
	}

	[Serializable]
	public class AutoupdaterState
	{
		public int DownloadProgress { get; set; }

		public Version NewestVersion { get; set; }

		public DownloaderState DownloaderState { get; set; }
	}
}
