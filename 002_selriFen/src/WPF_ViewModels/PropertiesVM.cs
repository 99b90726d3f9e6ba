/*
 * Window view model that shows the properties of a backup task, of one or more synchronization
 * roots, or of a single remote file or folder, and lets the user edit two database backup limits.
 * Each Open overload fills the bindable properties from the service facade and then calls the base
 * Open to show the window. For several roots, each value is read per root and merged by
 * ComparePropertyEquality into one shared value, an empty text or a multi-values label. Only the
 * database path is editable: OKCommand compares the edited numbers with those captured at open,
 * sends an update if they differ and closes the window. OnClose drops the held task.
 */
using ServiceClientCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Utils;
using JalraNia.DataElements;
using System.ServiceModel;
using JalraNia.HighLevelLogic;
using WpfUtil;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using RalvoRix.Paths;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_VIEW.Helpers.Icons;
using selriFen.WPF_VIEW.Misc;
using selriFen.WPF_VIEW.Items.Tree;
using selriFen.WPF_ViewModels.Utils;
using System.Drawing.Imaging;
using System.IO.Compression;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using selriFen.WPF_VIEW;
using JalraNia.RemoteCommunication;

namespace selriFen.WPF_ViewModels {
	[MultipleVM]
    public class PropertiesVM : WindowViewModel {
		/// <summary>
		/// Three-way result for a flag read across several roots; Indeterminate means the roots
		/// disagree.
		/// </summary>
		public enum CheckState {
			Unchecked, Checked, Indeterminate
		}

		/// <summary>
		/// Dispatches on the runtime type of the task; a synchronization root is checked first, so
		/// a task that is both goes down the root path. Any other task type throws.
		/// </summary>
		public void Open(IBackupTask task) {
			if (task is ISynchronizationRoot) {
				Open((ISynchronizationRoot)task);
				return;
			}
			if (task is IDatabaseBackupTask) {
				Open((IDatabaseBackupTask)task);
				return;
			}
			throw new NotImplementedException("Task of this type not supported.");
		}

		/// <summary>
		/// Only this overload makes the window editable and keeps the task for OKCommand.
		/// task.BackupInfoIdOnServer must have a value, since .Value on an empty nullable throws.
		/// </summary>
		public void Open(IDatabaseBackupTask task) {
			_isEditable = true;

			IRemoteDatabaseBackupDetails details = DatabaseBackupDetailsGetter(task.BackupInfoIdOnServer.Value);

			// Encrypted is a number here; only 1 counts as encrypted, any other value shows as not
			// encrypted.
			this.EncryptedText = CryptUtils.TranslateEncryptionType(task.Encrypted == 1 ?
			  EncryptionType.Encrypted :
			  EncryptionType.NonEncrypted);
			this.CompressionText = TranslateCompressionType(task.Compression);

			_backupTask = task;
			this.Kind = TaskElementKinds.Database;
			this.HasSynchRoot = false;
			this.IsSynchronized = true;
			this.SqlServerName = task.Server;
			this.DatabaseName = task.DatabaseName;
			this.RemotePath = task.TargetRemotePath.FullPath;
			IList<DatabaseEntry> selectedDb = new List<DatabaseEntry>();
			selectedDb.Add(new DatabaseEntry(task.DatabaseName));
			this.DifferentialBackupsCount = (int)task.MaxIncrementalBackupsAmount;
			this.BackupLimit = details.MaxBackupsNumber;
			// Stores the limit as opened so OKCommand can tell whether the user changed it.
			this._backupLimitBase = BackupLimit;
			this.SQLBackupFiles = details.DatabaseBackupFiles;

			try {
				// A schedule id of 0 falls back to the schedule of the server-wide task for this
				// SQL server. Any failure while reading either id or descriptor shows a fixed
				// error text instead of a name.
				long scheduleId = task.ScheduleId;
				if (scheduleId == 0) {
					scheduleId = _serviceFacade.SQLServerBackup.BackupConfiguration.GetServerTask(this.SqlServerName).ScheduleId;
				}
				IScheduleDescriptor scheduleDescriptor = DatabaseSchedules.GetById(scheduleId);
				this.ScheduleName = scheduleDescriptor.UserFriendlyName;
			} catch (Exception) {
				this.ScheduleName = ExceptionDuringReadText;
			}

			Open();
		}

		/// <summary>
		/// Maps false to the not-compressed text and true to the during-transfer text; both the
		/// property merge and the database path use it.
		/// </summary>
		private string TranslateCompressionType(bool compression) {
			bool isCompressedDuringTransfer = true; ;
			if (compression == false) {
				return Properties.Resources.NotCompressed;
			} else if (compression == isCompressedDuringTransfer) {
				return Language.Resource.DuringTransfer;
			}
			return Properties.Resources.NotCompressed;
		}

		/// <summary>
		/// Builds a new collection on every read, so each access queries the synchronization
		/// database again.
		/// </summary>
		public ProfiledItemsCollection<IScheduleDescriptor> DatabaseSchedules {
			get {
                ProfiledItemsCollection<IScheduleDescriptor> schedules = new ProfiledItemsCollection<IScheduleDescriptor>();
				schedules.AddRange(_synchDatabase.GetSchedulesDescriptors());
				return schedules;
			}
		}

		/// <summary>
		/// Calls GetAllFilters on every read; there is no caching.
		/// </summary>
		public ProfiledItemsCollection<FilterData> Filters {
			get {
				return _synchDatabase.GetAllFilters();
			}

		}
		/// <summary>
		/// Wraps this instance in a one-item list, new on every read.
		/// </summary>
		public List<PropertiesVM> SingletonList {
			get {
				return new List<PropertiesVM> { this };
			}
		}

		/// <summary>
		/// Forwards to the collection overload with a one-item list.
		/// </summary>
		public void Open(ISynchronizationRoot synchronizationRoot) {
			Open(new List<ISynchronizationRoot> { synchronizationRoot });
		}

		/// <summary>
		/// Read-only view. Every label here is merged across all given roots: equal values show
		/// once, differing values show the multi-values text. Kind and Type need exactly one root
		/// to be specific.
		/// </summary>
		public void Open(ICollection<ISynchronizationRoot> synchronizationRoots) {
			_isEditable = false;
			this.Kind = GetKind(synchronizationRoots);
			this.Type = GetTypeLabel(synchronizationRoots);
            this.EncryptedText = CryptUtils.TranslateEncryptionType(GetTextLabel(task => task.Encrypted, synchronizationRoots));
			// The conversion runs only when all roots agree; the shared boxed bool is cast back
			// and turned into text.
			this.CompressionText = GetTextLabel(task => task.Compression, synchronizationRoots, isCompressedDuringTransfer => TranslateCompressionType((bool)isCompressedDuringTransfer));
			// Setting LocalPath also sets Name and the path object that the icon lookup below
			// reads, so it has to come first.
			this.LocalPath = GetTextLabel(task => task.LocalPath, synchronizationRoots);
			this.Icon = IconCache.Instance.GetFileIcon(_localPathObject, ShellIconSize.LargeIcon);
			this.RemotePath = GetTextLabel(task => task.TargetRemotePath, synchronizationRoots);

			// A flag counts as set only when every root reports it; Indeterminate and Unchecked
			// both give false here.
			this.Hidden = GetCheckedStatus(info => (info.Attributes & FileAttributes.Hidden) > 0, synchronizationRoots) == CheckState.Checked;
			this.ReadOnly = GetCheckedStatus(info => (info.Attributes & FileAttributes.ReadOnly) > 0, synchronizationRoots) == CheckState.Checked;
			this.ModificationTime = GetFileLabel(info => info.LastWriteTime, synchronizationRoots);
			this.CreationTime = GetFileLabel(info => info.CreationTime, synchronizationRoots);
			this.Comment = null;
			this.DatabaseName = null;
			this.FileSize = null;
			this.SqlServerName = null;
			this.HasSynchRoot = true;
			this.IsSynchronized = true;
			// The method group captures the schedules collection once, when the delegate is made,
			// so one query serves the lookup.
			this.ScheduleName = GetProfileName(task => task.ScheduleID, synchronizationRoots, DatabaseSchedules.GetById);
			this.Filter = GetProfileName(task => task.FilterID, synchronizationRoots, Filters.GetById);
			// Copies the merged paths, so with several differing roots these hold the multi-values
			// text too.
			this.RootLocalPath = LocalPath;
			this.RootRemotePath = RemotePath;

			this.PopulateFileBackupFilesCollection(synchronizationRoots);
            Open();
        }

        /// <summary>
        /// Clearing the task means that a later opening which is not a database task gives
        /// OKCommand no task to update.
        /// </summary>
        protected override void OnClose() {
            this._backupTask = null;
            base.OnClose();
        }

		/// <summary>
		/// Builds the file tree from the first root only, as one root node with a fresh connection
		/// for its local path.
		/// </summary>
		private void PopulateFileBackupFilesCollection(ICollection<ISynchronizationRoot> synchronizationRoots) {
			ISynchronizationRoot synchroRoot = GetFirstSynchRoot(synchronizationRoots);
			CymeVelLocalPath localPath = synchroRoot.LocalPath;
            TreeContext root = new TreeContext { UserQueriesFacade = _userQueriesFacade };
			SynchRootTreeNodeVM treeNode = new SynchRootTreeNodeVM(null, root, localPath, _serviceFacade.UserQueriesFacade.CreateConnection(localPath));
			this.FileBackupFiles = new ObservableCollection<ITreeNode> {treeNode};
		}

		/// <summary>
		/// Returns the first item in enumeration order, or null for an empty collection.
		/// </summary>
		private ISynchronizationRoot GetFirstSynchRoot (ICollection<ISynchronizationRoot> SelectedTasks) {
			ICollection<ISynchronizationRoot> synchroRoots;
			synchroRoots = SelectedTasks;
			IEnumerator<ISynchronizationRoot> enumerator = synchroRoots.GetEnumerator();

			if (enumerator.MoveNext()) {
				return enumerator.Current;
			}
			return null;
		}

		/// <summary>
		/// Read-only view of one remote file or folder. Only files and directories are handled; any
		/// other element throws. Whether it is linked to a local copy decides where the name, icon
		/// and root details come from.
		/// </summary>
		public void Open(CymeVelVisualRemotePath remotePath, IFileSystemElement file) {
			_isEditable = false;

			if (file is IFile) {
				this.Kind = TaskElementKinds.File;
				this.Type = Language.Resource.ATEF_File;
				this.FileSize = ((IFile)file).Size;
				this.IsUncompleted = ((IFile)file).IsDamaged;
			} else if (file is IDirectory) {
				this.Kind = TaskElementKinds.Folder;
				this.Type = Language.Resource.ATEF_Directory;
			} else {
				throw new NotImplementedException("Should provide extra kind.");
			}
            // A non-null element means the remote item has a local copy; null means it exists only
            // remotely.
            ISynchronizedElement synchElement = _serviceFacade.UserQueriesFacade.GetSynchronizedElement(remotePath);
			if (synchElement != null) {
				// Setting LocalPath also sets Name from the local file name.
				this.LocalPath = synchElement.LocalPath.FullPath;
				this.Icon = IconCache.Instance.GetFileIcon(_localPathObject, ShellIconSize.LargeIcon);

				ICollection<ISynchronizationRoot> roots = _serviceFacade.SynchronizationDatabase.GetRootElements();
				// Stops at the first root whose target path equals or contains the element's path,
				// so with nested roots the one listed first wins.
				foreach (ISynchronizationRoot root in roots) {
					if (IsSynchronizedElementRootSubnode(root, synchElement)) {
						if (root.ScheduleID != null) {
							this.ScheduleName = _serviceFacade.SynchronizationDatabase.GetScheduleName((long)root.ScheduleID);
						}
						else {
							// A root without a schedule shows an empty schedule name.
							this.ScheduleName = "";
						}

						this.Filter = _serviceFacade.SynchronizationDatabase.GetAllFilters().GetById(root.FilterID).UserFriendlyName;
						this.RootLocalPath = root.LocalPath.FullPath;
						this.RootRemotePath = root.TargetRemotePath.FullPath;
						this.PopulateFileBackupFilesCollection(new List<ISynchronizationRoot> { root });
						this.HasSynchRoot = true;
						this.CompressionText = GetTextLabel(
							task => task.Compression, 
							new List<ISynchronizationRoot> { root },
							isCompressedDuringTransfer => TranslateCompressionType((bool)isCompressedDuringTransfer));

						break;
					}
				}
				this.IsSynchronized = true;

			}
			else {
				// With no local copy, Name and icon come from the remote element itself; files get
				// an icon by extension.
				this.Name = file.Name;
				if (file is IDirectory) {
					this.Icon = IconCache.Instance.GetDirectoryIcon(ShellIconSize.LargeIcon);
				}
				else {
					this.Icon = IconCache.Instance.GetIconForExtension(Path.GetExtension(this.Name), ShellIconSize.LargeIcon);
				}
				this.HasSynchRoot = false;
				this.IsSynchronized = false;
			}

			this.Hidden = (file.Attributes & FileAttributes.Hidden) > 0;
			this.ReadOnly = (file.Attributes & FileAttributes.ReadOnly) > 0;
			this.RemotePath = remotePath.FullPath;
			this.ModificationTime = file.LocalModificationDate.ToString();
			// AdditionDate must have a value here; .Value on an empty nullable throws.
			this.CreationTime = file.AdditionDate.Value.ToString();
			this.EncryptedText = CryptUtils.TranslateEncryptionType(file.Encryption);

            Open();
		}

		/// <summary>
		/// Created once on first read. Explorer's /select switch opens the parent folder with the
		/// item highlighted; the quotes keep paths with spaces whole.
		/// </summary>
		public ICommand ShowOnMyComputerCommand {
			get {
				if (_showOnMyComputerCommand == null) {
					_showOnMyComputerCommand = new RelayCommand(
                        param => Process.Start("explorer.exe", "/select,\"" + LocalPath + "\""), 
                        param => true); 
				}
				return _showOnMyComputerCommand;
			}
		}

		/// <summary>
		/// Only a single root is asked for its local status, over a connection that uses the root's
		/// stored credentials if any and is disposed after the query. Zero, several roots, or a
		/// status that is neither file nor directory give FileOrFolder.
		/// </summary>
		private TaskElementKinds GetKind(ICollection<ISynchronizationRoot> SelectedTasks) {
			ICollection<ISynchronizationRoot> synchroRoots;
			synchroRoots = SelectedTasks;

			if (synchroRoots.Count != 1) {
				return TaskElementKinds.FileOrFolder;
			}
			IEnumerator<ISynchronizationRoot> enumerator = synchroRoots.GetEnumerator();

			enumerator.MoveNext();

			ISynchronizationRoot task = enumerator.Current;
			Credentials credentials = null;
			if (task.CredentialsId != null) {
				credentials = _serviceFacade.CredentialsStore.TryFindCredentials((int)task.CredentialsId);
			}
			using (var connection = _serviceFacade.UserQueriesFacade.CreateConnection(task.LocalPath, credentials)) {
				LocalElementStatus status = connection.GetStatus(task.LocalPath);
				switch (status) {
					case LocalElementStatus.File:
						return TaskElementKinds.File;

					case LocalElementStatus.Directory:
						return TaskElementKinds.Folder;
				}
			}

			return TaskElementKinds.FileOrFolder;
		}

		/// <summary>
		/// Same status query as GetKind, but returns a label: file or directory for one root,
		/// multi-values for several, and empty for none or an unknown status.
		/// </summary>
		private string GetTypeLabel(ICollection<ISynchronizationRoot> SelectedTasks) {
			ICollection<ISynchronizationRoot> synchroRoots;
			synchroRoots = SelectedTasks;

			if (synchroRoots.Count == 1) {
				IEnumerator<ISynchronizationRoot> enumerator = synchroRoots.GetEnumerator();

				enumerator.MoveNext();

				ISynchronizationRoot task = enumerator.Current;
				Credentials credentials = null;
				if (task.CredentialsId != null) {
					credentials = _serviceFacade.CredentialsStore.TryFindCredentials((int)task.CredentialsId);
				}
				using (var connection = _serviceFacade.UserQueriesFacade.CreateConnection(task.LocalPath, credentials)) {
					LocalElementStatus status = connection.GetStatus(task.LocalPath);
					switch (status) {
						case LocalElementStatus.File:
							return Language.Resource.ATEF_File;
							
						case LocalElementStatus.Directory:
							return Language.Resource.ATEF_Directory;
							
					}
				}
				return string.Empty;
            } else {
                if (synchroRoots.Count > 1) 
                {
				    return Language.Resource.ATEF_MultiValues;
                }
            }
            return string.Empty;
		}

		/// <summary>
		/// Opens one connection per root to read its file info, so the cost grows with the number
		/// of roots. The merged value is shown through ToString, for example a DateTime in the
		/// current culture.
		/// </summary>
		private string GetFileLabel(PropertyGetter<IFSInfo> propertyGetter, ICollection<ISynchronizationRoot> items) {
			object commonValue;
			EqualityResult result = ComparePropertyEquality(root => {
				Credentials credentials = null;
				if (root.CredentialsId != null) {
					credentials = _serviceFacade.CredentialsStore.TryFindCredentials((int)root.CredentialsId);
				}
				using (var connection = _serviceFacade.UserQueriesFacade.CreateConnection(root.LocalPath, credentials)) {
					return propertyGetter(connection.GetInfo(root.LocalPath));
				}
			}, items, out commonValue);
			switch (result) {
				case EqualityResult.NoItems:
					return "";

				case EqualityResult.EqualItems:
					return commonValue.ToString();

				case EqualityResult.DifferentItems:
					return Language.Resource.ATEF_MultiValues;

				default:
					throw new ArgumentException("result");
			}
		}

		/// <summary>
		/// Same per-root info read as GetFileLabel. The getter must return a bool, because a shared
		/// value is cast to bool; for example Hidden on two roots, true and false, gives
		/// Indeterminate.
		/// </summary>
		private CheckState GetCheckedStatus(PropertyGetter<IFSInfo> propertyGetter, ICollection<ISynchronizationRoot> items) {
			object commonValue;
			EqualityResult result;
			result = ComparePropertyEquality(root => {
				Credentials credentials = null;
				if (root.CredentialsId != null) {
					credentials = _serviceFacade.CredentialsStore.TryFindCredentials((int) root.CredentialsId);
				}
				using (var connection = _serviceFacade.UserQueriesFacade.CreateConnection(root.LocalPath, credentials)) {
					return propertyGetter(connection.GetInfo(root.LocalPath));
				}
			}, items, out commonValue);
			switch (result) {
				case EqualityResult.NoItems:
					return CheckState.Unchecked;

				case EqualityResult.EqualItems:
					if ((bool)commonValue) {
						return CheckState.Checked;
					} else {
						return CheckState.Unchecked;
					}

				case EqualityResult.DifferentItems:
					return CheckState.Indeterminate;

				default:
					throw new ArgumentException("result");
			}
		}

		/// <summary>
		/// Text shown in place of a schedule or profile name when reading it throws.
		/// </summary>
		private string ExceptionDuringReadText = Language.Resource.ExceptionDuringReadText;
		/// <summary>
		/// Fetches backup details by the id the server holds for the task.
		/// </summary>
		private delegate IRemoteDatabaseBackupDetails DetailGetter(long id);
		private DetailGetter DatabaseBackupDetailsGetter { get; set; }

		internal delegate IProfiledItem GetProfileById(long item);
		/// <summary>
		/// The shared property value is unboxed as long before lookup, so the getter must return a
		/// boxed long. Any exception, including a failed cast or lookup, yields the error text
		/// rather than propagating.
		/// </summary>
		private string GetProfileName(PropertyGetter<ISynchronizationRoot> propertyGetter, ICollection<ISynchronizationRoot> items, GetProfileById idGetter) {
			try {
				object propertyValue;
				EqualityResult result = ComparePropertyEquality(propertyGetter, items, out propertyValue);
				switch (result) {
					case EqualityResult.NoItems:
						return String.Empty;

					case EqualityResult.EqualItems:
						return idGetter((long)propertyValue).UserFriendlyName;

					case EqualityResult.DifferentItems:
						return Language.Resource.ATEF_MultiValues;

					default:
						throw new ArgumentException("result");
				}
			} catch (Exception) {
				return ExceptionDuringReadText;
			}
		}

		/// <summary>
		/// Shows the shared value as it is, with no conversion.
		/// </summary>
		private string GetTextLabel(PropertyGetter<ISynchronizationRoot> propertyGetter, ICollection<ISynchronizationRoot> items) {
			return GetTextLabel(propertyGetter, items, obj => obj);
		}

		/// <summary>
		/// conversionFunc is applied only to a shared value; empty and multi-values results are
		/// returned without it.
		/// </summary>
		private string GetTextLabel(PropertyGetter<ISynchronizationRoot> propertyGetter, ICollection<ISynchronizationRoot> items, Func<object, object> conversionFunc) {
			object propertyValue;
			EqualityResult result = ComparePropertyEquality(propertyGetter, items, out propertyValue);
			switch (result) {
				case EqualityResult.NoItems:
					return "";

				case EqualityResult.EqualItems:
					return conversionFunc(propertyValue).ToString();

				case EqualityResult.DifferentItems:
					return Language.Resource.ATEF_MultiValues;

				default:
					throw new ArgumentException("result");
			}
		}

		/// <summary>
		/// Returns a boxed property value so values of any type can be compared through Equals.
		/// </summary>
		internal delegate object PropertyGetter<T>(T obj);

		/// <summary>
		/// Set only by the database Open; OKCommand reads it and OnClose clears it.
		/// </summary>
		private IBackupTask _backupTask;

		/// <summary>
		/// Outcome of merging one property across items.
		/// </summary>
		internal enum EqualityResult {
			NoItems,
			EqualItems,
			DifferentItems,
		}


		/// <summary>
		/// Null values are skipped, so they neither match nor conflict. Example: values null, 5, 5
		/// give EqualItems with 5; null, null give NoItems; 5, 6 return DifferentItems at the 6
		/// without reading the rest. Equals compares boxed values by value, so two boxed longs of 3
		/// match.
		/// </summary>
		private EqualityResult ComparePropertyEquality<T>(PropertyGetter<T> propertyGetter, ICollection<T> items, out object propertyValue) {
			if (items.Count == 0) {
				propertyValue = null;
				return EqualityResult.NoItems;
			}
			propertyValue = null; 
			foreach (T root in items) {
				object currValue = propertyGetter(root);
				if (currValue == null) {
					continue;
				}
				if (propertyValue == null) {
					propertyValue = currValue;
				} else {
					if (!propertyValue.Equals(currValue)) {
						return EqualityResult.DifferentItems;
					}
				}
			}
			
			if (propertyValue != null) {
				return EqualityResult.EqualItems;
			}
			return EqualityResult.NoItems;
		}

		/// <summary>
		/// True when the root's target path is the element's own path or an ancestor of it.
		/// </summary>
		private bool IsSynchronizedElementRootSubnode(ISynchronizationRoot root, ISynchronizedElement element) {
			return root.TargetRemotePath == element.RemotePath || root.TargetRemotePath.IsAncestorOf(element.RemotePath);
		}

		private ICommand _showOnMyComputerCommand;
		private TaskElementKinds _kind;
		private string _compressionText;

		/// <summary>
		/// True only after the database Open; the other Open overloads set it to false.
		/// </summary>
		public bool IsEditable {
			get {
				return _isEditable;
			}
		}

		public bool IsUncompleted {
			get {
				return _isUncompleted;
			}
			protected set {
				_isUncompleted = value;
			}
		}

		public BitmapSource Icon {
			get {
				return _icon;
			}
			set {
				_icon = value;
			}
		}

		public TaskElementKinds Kind {
			get {
				return _kind;
			}
			set {
				_kind = value;
				OnPropertyChanged("Kind");
			}
		}

		public string Name {
			get {
				return _name;
			}
			private set {
				_name = value;
			}
		}

		/// <summary>
		/// Also rewraps the path object and derives Name from it, then notifies Localization, Name
		/// and Icon, whose values depend on the path.
		/// </summary>
		public string LocalPath {
			get {
				return _localPath;
			}
			set {
				_localPath = value;
				_localPathObject = CymeVelLocalPath.Wrap(_localPath);
				_name = _localPathObject.GetFileName();
				OnPropertyChanged("LocalPath");
				OnPropertyChanged("Localization");
				OnPropertyChanged("Name");
				OnPropertyChanged("Icon");
			}
		}

		/// <summary>
		/// Name of the parent folder of the local path, or null before any local path is set.
		/// </summary>
		public string Localization {
			get {
				if (_localPathObject == null) {
					return null;
				}
				return _localPathObject.GetParent().GetFileName();
			}
		}

		/// <summary>
		/// Also notifies RemoteLocalization, which is derived from this value.
		/// </summary>
		public string RemotePath {
			get {
				return _remotePath;
			}
			set {
				_remotePath = value;
				OnPropertyChanged("RemotePath");
				OnPropertyChanged("RemoteLocalization");
			}
		}

		/// <summary>
		/// Parent of the remote path, computed on each read.
		/// </summary>
		public string RemoteLocalization {
			get {
				return URLHelper.GetParent(RemotePath);
			}
		}

		public string RootLocalPath {
			get {
				return _rootLocalPath;
			}
			set {
				_rootLocalPath = value;
				OnPropertyChanged("RootLocalPath");
			}
		}

		public string RootRemotePath {
			get {
				return _rootRemotePath;
			}
			set {
				_rootRemotePath = value;
				OnPropertyChanged("RootRemotePath");
			}
		}

		public string ParentRemotePath {
			get {
				return _parentRemotePath;
			}
			set {
				_parentRemotePath = value;
				OnPropertyChanged("ParentRemotePath");
			}
		}

		public ObservableCollection<ITreeNode> FileBackupFiles {
			get {
				return _fileBackupFiles;
			}
			private set {
				_fileBackupFiles = value;
			}
		}

		public long? FileSize {
			get {
				return _size;
			}
			set {
				_size = value;
				OnPropertyChanged("FileSize");
			}
		}

		public string CreationTime {
			get {
				return _creationDate;
			}
			set {
				_creationDate = value;
				OnPropertyChanged("CreationTime");
			}
		}

		public string ModificationTime {
			get {
				return _modificationDate;
			}
			set {
				_modificationDate = value;
				OnPropertyChanged("ModificationTime");
			}
		}

		public bool? ReadOnly {
			get {
				return _readOnly;
			}
			set {
				_readOnly = value;
				OnPropertyChanged("ReadOnly");
			}
		}

		public bool? Hidden {
			get {
				return _hidden;
			}
			set {
				_hidden = value;
				OnPropertyChanged("Hidden");
			}
		}

		public string ScheduleName {
			get {
				return _schedule;
			}
			set {
				_schedule = value;
				OnPropertyChanged("ScheduleName");
			}
		}

		public string EncryptedText {
			get {
				return _encryption;
			}
			set {
				_encryption = value;
				OnPropertyChanged("EncryptedText");
			}
		}

		public string CompressionText {
			get {
				return _compressionText;
			}
			set {
				_compressionText = value;
				OnPropertyChanged("CompressionText");
			}
		}

		/// <summary>
		/// Also notifies HasSynchRootText, which is derived from this value.
		/// </summary>
		public bool? HasSynchRoot {
			get {
				return _hasSynchRoot;
			}
			set {
				_hasSynchRoot = value;
				OnPropertyChanged("HasSynchRoot");
				OnPropertyChanged("HasSynchRootText");
			}
		}

		public bool? IsSynchronized {
			get {
				return _isSynchronized;
			}
			set {
				_isSynchronized = value;
			}
		}

		/// <summary>
		/// Picks one of three fixed labels by whether the flag is unknown, false or true.
		/// </summary>
		public string HasSynchRootText {
			get {
				if (!_hasSynchRoot.HasValue) {
					return "*<brak danych>";
				}
				if (!_hasSynchRoot.Value) {
					return "*Nie posiada";
				}
				return "*Posiada";
			}
		}

		public string Comment {
			get {
				return _coment;
			}
			set {
				_coment = value;
				OnPropertyChanged("Comment");
			}
		}

		public string Filter {
			get {
				return _filter;
			}
			set {
				_filter = value;
				OnPropertyChanged("Filter");
			}
		}

		public string Type {
			get {
				return _type;
			}
			set {
				_type = value;
				OnPropertyChanged("Type");
			}
		}

		public string SqlServerName {
			get {
				return _serverSQL;
			}
			set {
				_serverSQL = value;
				OnPropertyChanged("SqlServerName");
			}
		}

		public string DatabaseName {
			get {
				return _database;
			}
			set {
				_database = value;
				OnPropertyChanged("DatabaseName");
			}
		}

		public ICollection<IRemoteDatabaseFileData> SQLBackupFiles {
			get {
				return _sqlBackupFiles;
			}
			set {
				_sqlBackupFiles = value;
				OnPropertyChanged("SQLBackupFiles");
			}
		}

		public int DifferentialBackupsCount {
			get {
				return _differentialBackupsCount;
			}
			set {
				_differentialBackupsCount = value;
			}
		}

		public int BackupLimit {
			get {
				return _backupLimit;
			}
			set {
				_backupLimit = value;
			}
		}

        /// <summary>
        /// Created once on first read. The update is sent only when SQL Server backup is enabled,
        /// the open task is a database task, and the differential count or the limit differs from
        /// the value at open. Example: a limit opened as 10 and changed to 12 sends an update with
        /// 12 and makes 12 the new base, so a second OK sends nothing. The window closes in every
        /// case.
        /// </summary>
        public ICommand OKCommand {
            get
            {
                return LazyInit( ref _OKCommand, () =>
                    new RelayCommand( param => 
                        {
                            if (_serviceFacade.SQLServerBackup.Enabled && _backupTask != null && _backupTask is IDatabaseBackupTask) {
                                IDatabaseBackupTask dataBaseBackupTask = (IDatabaseBackupTask) _backupTask;
                                if (dataBaseBackupTask.MaxIncrementalBackupsAmount != _differentialBackupsCount || _backupLimit != _backupLimitBase) {
                                    // The task's count is changed before the update call, so the
                                    // update carries the new value; a negative count wraps to a
                                    // large unsigned value in the cast.
                                    dataBaseBackupTask.MaxIncrementalBackupsAmount = (uint)_differentialBackupsCount;
                                    _serviceFacade.SQLServerBackup.UpdateDatabaseBackupTask(dataBaseBackupTask, (uint)_backupLimit);
                                    this._backupLimitBase = _backupLimit;
                                }
                            }
                            Close();
                        } ) );
            }
        }

		private ICommand _OKCommand;

		private ISynchronizationDatabase _synchDatabase;

        private IServiceFacade _serviceFacade;

        private IUserQueriesFacade _userQueriesFacade;

		private bool _isEditable;

		String _name;

		String _localPath;
		CymeVelLocalPath _localPathObject;
		String _remotePath;
		String _rootLocalPath;
		String _rootRemotePath;
		String _parentRemotePath;
		ObservableCollection<ITreeNode> _fileBackupFiles;
		BitmapSource _icon;
		long? _size;
		String _creationDate;
		String _modificationDate;
		bool _isUncompleted;
		bool? _readOnly;
		bool? _hidden;
		String _schedule;
		String _encryption;
		bool? _hasSynchRoot;
		bool? _isSynchronized;
		string _coment;
		string _type;
		string _filter;

		string _serverSQL;
		string _database;
		int _differentialBackupsCount;
		int _backupLimit;
		/// <summary>
		/// Backup limit as last opened or saved; OKCommand compares against it and moves it forward
		/// after sending an update.
		/// </summary>
		int _backupLimitBase;
		ICollection<IRemoteDatabaseFileData> _sqlBackupFiles;
        private ISQLServerBackupFeature _sqlBackupFeature;
	}

}
