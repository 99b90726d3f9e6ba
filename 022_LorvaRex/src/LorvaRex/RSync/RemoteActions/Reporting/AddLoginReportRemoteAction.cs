/*
 * Sends login report logs: each file in _logCollection.PathsLogFile is GZip-compressed in memory,
 * a header package carries the names and compressed sizes, then the compressed bytes follow and an
 * OK ends the exchange.
 */
using RSyncLib;
using RSyncLib.DataPackages.InitTaskPackages.ReportingPackages;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace LorvaRex.RSync.RemoteActions.Reporting
{
	public partial class AddLoginReportRemoteAction : AddReportRemoteAction
	{
		protected override void ProceedRequestInternal(PackageOrientedStream stream)
		{
			int[] array = new int[_logCollection.PathsLogFile.Count];
			var list = new List<byte[]>();

			for (int i = 0; i < _logCollection.PathsLogFile.Count; i++)
			{
				byte[] gzipFile = FileUtils.CompressSingleGZip(_logCollection.PathsLogFile[i]);
				list.Add(gzipFile);
				array[i] = gzipFile.Length;
			}

			// array[i] holds the length of list[i], so the sizes in the header and the data sent
			// after it line up by index.
			stream.SendPackage(new AddReportLogsPackageV3(_message, _logCollection.Names.ToArray(), array, _version, _language));
			foreach (var bytes in list)
				sendLogData(stream, bytes);

			stream.SendOk();
		}
	}
}
