/*
 * Wraps a transfer task as a snapshot. The constructor copies the id, local path text, sizes,
 * progress, bitrate, status, direction, extended state and queue status once, and those members
 * return the copied values from then on. Paths, dates, action, token, obsolescence and trial
 * number are read live from the wrapped task on each access. Pause, Resume and Stop pass straight
 * through to the wrapped task. Members tied to starting, hibernation, crash recovery, events, the
 * test writer or the GUI context throw.
 */
using System;
using RalvoRix;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication.RSync;

namespace selriFen.WPF_Model.Services
{
	public class TaskInfoCache : ITransferTask
	{
		#region fields

		private readonly ITransferTask _iTransferTask;
		private QueueStatus _queueStatus;

		#endregion

		#region ctor

		public TaskInfoCache(ITransferTask iTransferTask)
		{
			_iTransferTask = iTransferTask;

			Id = _iTransferTask.Id;
			// Name is the full local path; a task without a LocalPath throws here, and
			// FetchSessionParams catches that as a NullReferenceException.
			Name = _iTransferTask.LocalPath.FullPath;
			Size = _iTransferTask.Size;
			SizeOnCreation = _iTransferTask.SizeOnCreation;
			Progress = _iTransferTask.Progress;
			Bitrate = _iTransferTask.Bitrate;
			Status = _iTransferTask.Status;
			Direction = _iTransferTask.Direction;
			ExtendedState = _iTransferTask.ExtendedState;
			_queueStatus = _iTransferTask.QueueStatus;
		}

		#endregion

		#region getters

		public Guid Id { get; private set; }
		public string Name { get; private set; }

		public bool NeedsNewSession
		{
			// Throws NotSupportedException, unlike the other unavailable members, which throw
			// InvalidOperationException.
			get { throw new NotSupportedException(); }
		}

		public IBardVisualRemotePath RemotePath
		{
			get { return _iTransferTask.RemotePath; }
		}

		public IBardLocalPath LocalPath
		{
			get { return _iTransferTask.LocalPath; }
		}

		public long Size { get; private set; }
		public long SizeOnCreation { get; private set; }

		public float Progress { get; private set; }
		public float Bitrate { get; private set; }

		public DateTime CreationDate
		{
			get { return _iTransferTask.CreationDate; }
		}

		public DateTime CompletionDate
		{
			get { return _iTransferTask.CompletionDate; }
		}

		public TransferAction Action
		{
			get { return _iTransferTask.Action; }
		}

		public TransferStatus Status { get; private set; }

		public QueueStatus QueueStatus
		{
			get { return _queueStatus; }
		}

		public TransferDirection Direction { get; private set; }

		#endregion

		#region not supported

		/// <summary>
		/// Subscribing or unsubscribing throws, so code holding this snapshot cannot attach update
		/// handlers; fresh values come from building a new cache, as FetchSessionParams does on
		/// each fetch.
		/// </summary>
		public event EventHandler<TransferTaskUpdatedEventArgs> Updated
		{
			add { throw new InvalidOperationException(); }
			remove { throw new InvalidOperationException(); }
		}

		public event EventHandler<ConnectionFailedEventArgs> ConnectionFailed
		{
			add { throw new InvalidOperationException(); }
			remove { throw new InvalidOperationException(); }
		}

		public void Start(IRemoteActionSession transferSession)
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Control calls act on the live task, while the cached Status and Progress keep their old
		/// values until a new cache is built.
		/// </summary>
		public void Pause()
		{
			_iTransferTask.Pause();
		}

		public void Resume()
		{
			_iTransferTask.Resume();
		}

		public void Stop()
		{
			_iTransferTask.Stop();
		}

		public void Hibernate()
		{
			throw new InvalidOperationException();
		}


		public bool BecameObsolete
		{
			get { return _iTransferTask.BecameObsolete; }
		}

		public ITransferToken Token
		{
			get { return _iTransferTask.Token; }
		}

		public JalraNia.CrashRecovery.ICrashRecoveryInfo CreateNewRecoveryInfo()
		{
			throw new InvalidOperationException();
		}

		public void RebindRecoveryInfo(JalraNia.CrashRecovery.ICrashRecoveryInfo info,
		                               JalraNia.CrashRecovery.ICrashRecoveryInfoHandle handle, JalraNia.CrashRecovery.ICrashRecoveryManager manager)
		{
			throw new InvalidOperationException();
		}


		public void SuggestCreatingRecoveryInfo(JalraNia.CrashRecovery.ICrashRecoveryManager manager)
		{
			throw new InvalidOperationException();
		}

		public void OnRemovedFromQueue(bool ommited)
		{
			throw new InvalidOperationException();
		}

		public Exception LastException
		{
			get { throw new InvalidOperationException(); }
		}

		/// <summary>
		/// Copied at construction, like the other private-set properties.
		/// </summary>
		public ExtendedTTState ExtendedState { get; private set; }

		public System.IO.StreamWriter TestWriter
		{
			get { throw new InvalidOperationException(); }
			set { throw new InvalidOperationException(); }
		}

		public int TrialNumber
		{
			get { return _iTransferTask.TrialNumber; }
		}

		public GuiProviderContext GuiContext
		{
			get {
				throw new InvalidOperationException();
			}
		}

		#endregion
	}
}
