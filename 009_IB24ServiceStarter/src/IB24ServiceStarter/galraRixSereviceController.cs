/*
 * Starts or resumes the service named by _serviceName through a ServiceController, choosing the
 * action from its current status. Start waits out stop-pending and pause-pending states for up to
 * 10 seconds before starting or continuing, and returns at once for running or starting states.
 * The static WaitForRemoting path is separate: it waits first on a global named event and then on
 * a named pipe taken from the IPC channel URI, turning any failure into
 * ServiceStartTimeoutException. Each instance owns its ServiceController and releases it in
 * Dispose.
 */
using System.Runtime.InteropServices;
using System;
using System.ServiceProcess;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;

namespace IB24ServiceStarter
{
	public sealed class galraRixSereviceController : IDisposable
	{
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool WaitNamedPipe(string name, int timeout);

		private const string _serviceName = "IB24Service";

		/// <summary>
		/// The Global prefix puts the event in the machine-wide namespace, so a service in another
		/// session can share it.
		/// </summary>
		private const string _remotingReadyServiceEventName = "Global\\1IB24RemotingReady1";

		private const int _servicePortNumber = 9091;

		private readonly ServiceController _serviceController;

		public galraRixSereviceController()
		{
			_serviceController = new ServiceController(_serviceName);
		}

		private bool IsRunning
		{
			get 
			{
				// If service status is pending, it it better to treat is as running then idle
				return (_serviceController.Status == ServiceControllerStatus.Running) ||
				       (_serviceController.Status == ServiceControllerStatus.StartPending);
			}
		}

		private static void WaitForRemoting(TimeSpan timeout)
		{
			// Manual reset keeps the event signaled once the service sets it, so this wait
			// succeeds however late it starts. Each of the two waits gets the full timeout, so the
			// short path can take up to 40 seconds.
			var remotingReadyEvent = CreateEvent(_remotingReadyServiceEventName);
			if (!remotingReadyEvent.WaitOne(timeout))
			{
				throw new System.ServiceProcess.TimeoutException("Waiting for the start of remoting timed out!");
			}
			var remotingStarted = WaitNamedPipe(ServiceClientCommon.IBardChannelConfigurator.GetCurrentConfigurator(_servicePortNumber).GetChannelUri(_servicePortNumber).Replace("ipc://", @"\\.\pipe\"), (int)timeout.TotalMilliseconds);
			if (!remotingStarted)
			{
				throw new System.ServiceProcess.TimeoutException("Waiting for the start of remoting timed out!");
			}
		}

		private static EventWaitHandle CreateEvent(string eventName)
		{
			// create a security object that grants full access to everyone
			var security = new EventWaitHandleSecurity();
			// The world SID gets full control, so a process under any account can open and set the
			// event.
			var rule = new EventWaitHandleAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
				EventWaitHandleRights.FullControl, AccessControlType.Allow);

			security.AddAccessRule(rule);

			EventWaitHandle ewh;

			bool isServiceReady;

			// The created-new flag is ignored; if the event already exists it is opened, so an
			// earlier signal is still seen.
			ewh = new EventWaitHandle(false,               // create in the nonsignaled state
									EventResetMode.ManualReset, // manual reset
			                          eventName, out isServiceReady,   // name the eventName
			                          security);   // The security access control

			return ewh;   // returns the EventWaitHande object
		}
		
		/// <summary>
		/// Chooses 60 or 20 seconds. Any exception, timeouts included, is rethrown as
		/// ServiceStartTimeoutException.
		/// </summary>
		public static void WaitForRemoting(bool useLongWait)
		{
			try
			{
				if (useLongWait)
				{
					// When installing the new database, starting the service will take a long time
					WaitForRemoting(_defaultLongWaitingForRemoting);
				}
				else
				{
					WaitForRemoting(_defaultShortWaitingForRemoting);
				}
			}
			catch (Exception exception)
			{
			    throw new ServiceStartTimeoutException(exception);
			}
		}

		public ServiceControllerStatus Status
		{
			get { return _serviceController.Status; }
		}

		public System.Runtime.InteropServices.SafeHandle ServiceHandle
		{
			get { return _serviceController.ServiceHandle; }
		}

		private void Start()
		{
			// ServiceController caches Status after the first read until Refresh is called.
			switch (Status)
			{
				case ServiceControllerStatus.StartPending:
				case ServiceControllerStatus.Running:
				case ServiceControllerStatus.ContinuePending:
					return;

				case ServiceControllerStatus.StopPending:
					// If the service is not Stopped within 10 seconds, WaitForStatus throws, and
					// StartService fails without calling Start.
					_serviceController.WaitForStatus(ServiceControllerStatus.Stopped, _waitingForStatusTimeout);
					_serviceController.Start();
					break;

				case ServiceControllerStatus.Stopped:
					_serviceController.Start();
					break;

				case ServiceControllerStatus.PausePending:
					_serviceController.WaitForStatus(ServiceControllerStatus.Paused, _waitingForStatusTimeout);
					_serviceController.Continue();
					break;

				case ServiceControllerStatus.Paused:
					_serviceController.Continue();
					break;

				//Default cases
				default:
					// All seven ServiceControllerStatus values are handled above, so this branch
					// is reached only for a value outside the enum.
					throw new InvalidOperationException("*Próba uruchomienia usługi nie powiodła się. Bieżący status usługi: "+
						_serviceController.Status +".");
			}
		}

		public void StartService()
		{
			Start();
		}

		public void Refresh()
		{
			_serviceController.Refresh();
		}

		public static bool IsServiceInstalled
		{
			get
			{
				if (IsServiceProcessRunning())
				{
					return true;
				}
				bool result = false;
				// Scans every installed service without stopping at a match, then disposes each
				// returned controller.
				var services = ServiceController.GetServices();

				foreach (var service in services)
				{
					if (service.ServiceName.Equals(_serviceName, StringComparison.InvariantCultureIgnoreCase))
					{
						result = true;
					}
				}
				foreach (var service in services)
					service.Dispose();
				return result;
			}
		}

		public bool IsServiceRunning
		{
			get { return (IsServiceProcessRunning() || IsRunning); }
		}

		private static bool IsServiceProcessRunning()
		{
			return false;
		}

		public void Dispose()
		{
			_serviceController.Dispose();
		}

		private static readonly TimeSpan
			_defaultLongWaitingForRemoting = TimeSpan.FromMilliseconds(60000d);

		private static readonly TimeSpan _defaultShortWaitingForRemoting = TimeSpan.FromMilliseconds(20000d);
		
		/// <summary>
		/// Limits each WaitForStatus call in Start.
		/// </summary>
		private static readonly TimeSpan _waitingForStatusTimeout = TimeSpan.FromMilliseconds(10000d);
	}
}
