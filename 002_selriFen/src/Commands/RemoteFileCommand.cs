/*
 * Base class for commands that act on remote file system elements. WPF calls CanExecute, which
 * turns the bound parameter into a descriptor through GetRemoteFileDescriptorFunc. Execute takes a
 * slot in a queue shared through Commands and then runs DoAction on the commands thread pool or
 * inline. DoAction turns the parameter into file system handles and runs the subclass's begin and
 * main steps with their events. Afterwards it frees the slot and disposes the handles. Commands
 * must be set first, because every facade comes from it and setting it builds the state checker.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using WpfUtil.Interactiviti;
using Utils;
using Utils.Threading;

namespace selriFen.Commands
{

	///   A base class for all the commands that are connected with the remote file system (iBard).
	///   Allows a command to check if a set of input elements has a certain state.
	public abstract class RemoteFileCommand : ICommand
	{
		/// <summary>
		/// These properties forward to the shared RemoteFileCommands object, so reading them before
		/// Commands is set throws a NullReferenceException.
		/// </summary>
		internal JalraNia.FunctionalSubsystems.LocalDBManagement.ISynchronizationDatabase SynchronizationDatabase
		{
			get { return Commands.SynchronizationDatabase; }
		}
		internal JalraNia.FunctionalSubsystems.ITaskManagementFacade TasksFacade
		{
			get { return this.Commands.TasksFacade; }
		}
		internal JalraNia.HighLevelLogic.IUserActionsFacade UserActionsFacade
		{
			get { return this.Commands.UserActionsFacade; }
		}
		internal JalraNia.HighLevelLogic.IUserQueriesFacade UserQueriesFacade
		{
			get { return this.Commands.UserQueriesFacade; }
		}
		internal JalraNia.HighLevelLogic.GUI.IGuiProvider GuiProvider
		{
			get { return this.Commands.GuiProvider; }
		}
		SimpleThreadPool CommandsThreadPool
		{
			get { return this.Commands.CommandsThreadPool; }
		}
		/// <summary>
		/// One queue shared by the commands in Commands; it serves as a running-command counter and
		/// as the lock object around it.
		/// </summary>
		Queue<RemoteFileCommand> ExecutedCommands
		{
			get { return this.Commands.ExecutedCommands; }
		}


		DelegateCommand<object> _delegateCommand;
		protected RemoteFileCommand()
		{
			// The inner DelegateCommand is used here only to carry CanExecuteChanged
			// notifications.
			_delegateCommand = new DelegateCommand<object>(Execute, CanExecute);
		}

		/// <summary>
		/// A descriptor that CanExecute accepts without asking the subclass.
		/// </summary>
		RemoteFileGroupDescriptor AlwaysCanExecuteDescriptor
		{
			get { return _commands.AlwaysCanExecuteDescriptor; }
		}

		protected System.Func<object, RemoteFileGroupDescriptor> GetRemoteFileDescriptorFunc
		{
			get { return this.Commands.GetRemoteFileDescriptorFunc; }
		}

		#region IValidator implementation
		/// <summary>
		/// Does the command's work on the resolved handles, and is called only after
		/// BeginExecuteInternal succeeds.
		/// </summary>
		protected abstract Result ExecuteInternal(IList<IFileSystemHandle> objects);
		/// <summary>
		/// A hook to confirm or refuse before the work starts; by default it always allows it.
		/// </summary>
		protected virtual Result BeginExecuteInternal(IList<IFileSystemHandle> objects)
		{
			return new Result(true);
		}

		/// <summary>
		/// Runs on the worker or calling thread after Execute has enqueued this command, and must
		/// dequeue exactly once, which the finally block ensures.
		/// </summary>
		void DoAction(object parameter)
		{
            var descs = new List<IFileSystemHandle>();

			try
			{
				// Accepts a single visual remote path, an internal path, or a list of either; any
				// other parameter leaves the list empty, and it is still executed.
				if (parameter is IBardVisualRemotePath)
				{
					IBardVisualRemotePath elem = (IBardVisualRemotePath)parameter;
                    descs.Add(UserQueriesFacade.ObtainFileSystemHandle(elem));
				}
				else if (parameter is IList<IBardVisualRemotePath>)
				{
					IList<IBardVisualRemotePath> elems = (IList<IBardVisualRemotePath>)parameter;

					foreach (IBardVisualRemotePath path in elems)
                        descs.Add(UserQueriesFacade.ObtainFileSystemHandle(path));
				}
				else if (parameter is InternalPath)
				{
					InternalPath elem = (InternalPath)parameter;
                    descs.Add(UserQueriesFacade.ObtainFileSystemHandle(elem));
				}
				else if (parameter is IList<InternalPath>)
				{
					IList<InternalPath> elems = (IList<InternalPath>)parameter;

					foreach (InternalPath elem in elems)
					{
                        descs.Add(UserQueriesFacade.ObtainFileSystemHandle(elem));
					}
				}


				Execute(descs);
			}
            catch (JalraNia.FunctionalSubsystems.Exceptions.FileSystemElementNotFoundException iex)
			{
				// A missing element is reported through Executed as a failure carrying the
				// exception, without showing an error.
				OnExecuted(new ExecutedEventArgs(new Result(false, iex)));
			}
			finally
			{
				// Frees the slot taken in Execute(object, bool), even when resolving or executing
				// throws.
				lock (ExecutedCommands)
					ExecutedCommands.Dequeue();

                // Handles obtained before a failure are disposed as well.
                foreach (var desc in descs)
                    desc.Dispose();
			}
		}

		public void Execute(object parameter)
		{
			Execute(parameter, true);
		}

		public void Execute(object parameter, bool async)
		{
			bool accepted;
			lock (ExecutedCommands)
			{
				// At most 10 entries may be queued at once, so with 10 running an eleventh call is
				// refused and the user sees a message with that limit.
				accepted = ExecutedCommands.Count < 10;
				if (accepted)
					ExecutedCommands.Enqueue(this);
			}
			if (accepted)
			{
                SimpleThreadPool.Action action = () => DoAction(parameter);

				// Async runs go to the shared commands thread pool; the sync path runs DoAction on
				// the caller's thread.
				if (async)
					CommandsThreadPool.QueueWorkItem(action);
				else
					action();
			}
			else
			{
                GuiProvider.ShowMessage(string.Format(Language.Resource.TooManyCommandsExecuted,
													  10));
			}
		}

		/// <summary>
		/// Order is: begin step, ExecutionBegan, then if allowed the main step, Executed and
		/// ExecutionCompleted.
		/// </summary>
		void Execute(IList<IFileSystemHandle> objects)
		{
			try
			{
				Result beginResult = BeginExecuteInternal(objects);

				// ExecutionBegan fires even when the begin step refuses, so listeners can see a
				// cancelled run.
				OnExecutionBegan(new ExecutedEventArgs(beginResult));

				if (!beginResult)
					return;

				var result = this.ExecuteInternal(objects);

				OnExecuted(new ExecutedEventArgs(result));
				OnAfterExecuted(new ExecutedEventArgs(result));
			}
			catch (Exception ex)
			{
				// Any exception from the steps or from event handlers is logged and shown, and is
				// not rethrown.
				Logger.WriteException(ex);
				GuiProvider.ShowErrorMessage(ex);
			}
		}

		public class Result
		{
			public bool Succeeded
			{ get; set; }
			public object State
			{ get; set; }

			public Result(bool succ)
			{
				Succeeded = succ;
				State = null;
			}

			public Result(bool succ, object state)
			{
				Succeeded = succ;
				State = state;
			}

			/// <summary>
			/// Lets a Result be used directly in conditions such as if (!beginResult).
			/// </summary>
			public static implicit operator bool(Result r)
			{
				return r.Succeeded;
			}
		}

		public class ExecutedEventArgs
		{
			private Result _result;
			public ExecutedEventArgs(Result result)
			{
				_result = result;
			}

			public Result Outcome
			{
				get
				{
					return _result;
				}
			}
		}

		public delegate void ExecutedEventHandler(RemoteFileCommand sender, ExecutedEventArgs args);
		public delegate void ExecutionCompletedEventHandler(RemoteFileCommand sender, ExecutedEventArgs args);

		public event ExecutedEventHandler ExecutionBegan;
		public void OnExecutionBegan(ExecutedEventArgs args)
		{
			if (ExecutionBegan != null)	ExecutionBegan(this, args);
		}

		public event ExecutedEventHandler ExecutionCompleted;

		protected void OnAfterExecuted(ExecutedEventArgs args)
		{
			if (ExecutionCompleted != null)	ExecutionCompleted(this, args);
		}

		public event ExecutedEventHandler Executed;
		protected void OnExecuted(ExecutedEventArgs args)
		{
			if (Executed != null)	Executed(this, args);
		}
		#endregion

		#region ICommand implementation
		public bool CanExecute(object parameter)
		{
			RemoteFileGroupDescriptor desc = GetRemoteFileDescriptorFunc(parameter);
			// A null descriptor disables the command, and the always-allowed descriptor skips the
			// subclass check.
			return desc != null && (desc == AlwaysCanExecuteDescriptor || CanExecuteInternal(desc));
		}

		protected abstract bool CanExecuteInternal(RemoteFileGroupDescriptor desc);
		#endregion

		#region ICommand Members
		public event System.EventHandler CanExecuteChanged
		{
			add { _delegateCommand.CanExecuteChanged += value; }
			remove { _delegateCommand.CanExecuteChanged -= value; }
		}

		public void RaiseCanExecuteChanged()
		{
			_delegateCommand.RaiseCanExecuteChanged();
		}
		#endregion


		/// <summary>
		/// Setting Commands replaces the state checker with one built on that object's query
		/// facade.
		/// </summary>
		RemoteFileCommands _commands;
		internal RemoteFileCommands Commands
		{
			get { return _commands; }
			set
			{
				_commands = value;
				_checker = new StateCheckerForCommands(_commands.UserQueriesFacade);
			}
		}
		
		protected StateCheckerForCommands _checker;
		public StateCheckerForCommands Checker
		{
			get { return _checker; }
		}
		
		//General solution for client
		#region Equality
		public bool Equals(RemoteFileCommand other)
		{
			// Equality is by reference only.
			return ReferenceEquals(this, other);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof(RemoteFileCommand)) return false;
			return Equals((RemoteFileCommand)obj);
		}

		public override int GetHashCode()
		{
			// A constant hash keeps equal references in the same bucket.
			return 0;
		}
		#endregion
	}
}
