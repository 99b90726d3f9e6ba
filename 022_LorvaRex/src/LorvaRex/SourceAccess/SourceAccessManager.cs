/*
 * Hands out source connections for local paths, picking the connection type from the runtime type
 * of the path. Mounted drives get a connection that shares the shadow copy manager and file-info
 * cache, FTP paths get an FTP connection, and SMB paths go through one network queue per share
 * root. Those queues are created lazily under a lock, kept in a dictionary and reused, and Stop
 * stops and drops all of them. The shadow copy manager is set by Initialize rather than the
 * constructor, so mounted-drive connections made before Initialize receive null.
 */
using RalvoRix.Paths.LocalPaths;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using System;
using System.Collections.Generic;
using Utils;
using FTPSourceConnection = LorvaRex.SourceAccess.FTPConnection.FTPSourceConnection;
namespace LorvaRex.SourceAccess
{
	public class SourceAccessManager : ISourceAccessManager
	{
		private VSS.ShadowCopyManager shadowCopyManager;

		private readonly ICredentialsStore credentialsStore;

		private readonly ProfileConfiguration configuration;

		private readonly ISynchronizationDatabase synchronizationDatabase;

		private readonly ILoggedUserContext context;

		private readonly IFileSystemInfoCache fileSystemInfoCache;

		/// <summary>
		/// One queue per SMB root path, so every SMB connection under the same root is created by
		/// the same queue.
		/// </summary>
		private readonly Dictionary<SmbLocalPath, WindowsNetworkConnections.WindowsNetworkQueue> networkQueues = new Dictionary<SmbLocalPath, WindowsNetworkConnections.WindowsNetworkQueue>();

		private readonly object syncRoot = new object();

		public SourceAccessManager(ILoggedUserContext context, ICredentialsStore store, ProfileConfiguration configuration, ISynchronizationDatabase database, IFileSystemInfoCache fileSystemInfoCache = null)
		{
			this.shadowCopyManager = null;
			this.credentialsStore = store;
			this.configuration = configuration;
			this.synchronizationDatabase = database;
			this.context = context;
			// Without a supplied cache a new one is made here, and every mounted-drive connection
			// from this manager shares it.
			this.fileSystemInfoCache = fileSystemInfoCache ?? new FileSystemInfoCache();
		}

		public void Initialize(VSS.ShadowCopyManager manager)
		{
			this.shadowCopyManager = manager;
		}

		/// <summary>
		/// Without explicit credentials, SMB paths look up stored credentials and FTP connections
		/// get null; any path type other than mounted, SMB or FTP throws NotSupportedException.
		/// </summary>
		public ISourceConnection CreateConnection(RalvoRix.Paths.IBardLocalPath sourceElement)
		{
			if (sourceElement is MountedLocalPath)
			{
				return new MountedDriveConnections.MountedDriveConnection(this.shadowCopyManager, fileSystemInfoCache);
			}
			if (sourceElement is SmbLocalPath)
			{
				return this.CreateSmbConnection((SmbLocalPath)sourceElement);
			}
			if (sourceElement is FtpLocalPath)
			{
				return new FTPSourceConnection(context, sourceElement, null);
			}
			throw new NotSupportedException();
		}

		/// <summary>
		/// Mounted-drive connections ignore the credentials, and passing null for an SMB path falls
		/// back to the stored-credentials lookup.
		/// </summary>
		public ISourceConnection CreateConnection(RalvoRix.Paths.IBardLocalPath sourceElement, Credentials credentials)
		{
			if (sourceElement is MountedLocalPath)
			{
				return new MountedDriveConnections.MountedDriveConnection(this.shadowCopyManager, fileSystemInfoCache);
			}
			if (sourceElement is SmbLocalPath)
			{
				return this.CreateSmbConnection((SmbLocalPath)sourceElement, credentials);
			}
			if (sourceElement is FtpLocalPath)
			{
				return new FTPSourceConnection(context, sourceElement, credentials);
			}
			throw new NotSupportedException();
		}

		private ISourceConnection CreateSmbConnection(SmbLocalPath smbLocalPath)
		{
			return this.CreateSmbConnection(smbLocalPath, null);
		}

		private ISourceConnection CreateSmbConnection(SmbLocalPath smbLocalPath, Credentials credentials)
		{
			WindowsNetworkConnections.WindowsNetworkQueue windowsNetworkQueue;
			lock (this.syncRoot)
			{
				if (credentials == null)
				{
					try
					{
						// If this lookup throws, credentials stay null and the connection is still
						// created.
						ISynchronizationRoot synchronizationRoot = this.synchronizationDatabase.FindParentRootNode(smbLocalPath);
						if (synchronizationRoot.CredentialsId.HasValue)
						{
							credentials = this.credentialsStore.TryFindCredentials(synchronizationRoot.CredentialsId.Value);
						}
					}
					catch
					{
					}
				}
				// Keying by root rather than by the full path means two folders on the same share
				// reuse one queue.
				SmbLocalPath key = (SmbLocalPath)smbLocalPath.GetRoot();
				if (this.networkQueues.ContainsKey(key))
				{
					return this.networkQueues[key].CreateConnection(smbLocalPath, credentials);
				}
				windowsNetworkQueue = new WindowsNetworkConnections.WindowsNetworkQueue(this.context, this.credentialsStore, this.configuration);
				this.networkQueues.Add(key, windowsNetworkQueue);
				return windowsNetworkQueue.CreateConnection(smbLocalPath, credentials);
			}
		}

		/// <summary>
		/// After the dictionary is cleared, the next SMB request builds a new queue, so the manager
		/// can still create connections after Stop.
		/// </summary>
		public void Stop()
		{
			Logger.WriteText(StringLookup.GetString(-1084483857), new object[0]);
			lock (this.syncRoot)
			{
				foreach (WindowsNetworkConnections.WindowsNetworkQueue current in this.networkQueues.Values)
				{
					current.Stop();
				}
				this.networkQueues.Clear();
			}
			Logger.WriteText(StringLookup.GetString(-1084484344), new object[0]);
		}
	}
}
