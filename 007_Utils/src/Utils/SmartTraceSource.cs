/*
 * Wraps a System.Diagnostics TraceSource so that information, warning and error events and
 * exceptions also go to Utils.Logger, while every event type goes to the source's listeners when
 * the switch level allows it. All writes and flushes run under one lock, so output from concurrent
 * callers is not interleaved at the listeners. The shorter Trace* methods forward to TraceEventEx
 * or TraceTransferEx, which do the formatting and flushing. A user context, when given, selects
 * the Logger overload and, for the "ProcessorTrace" source, adds a log file in the profile
 * directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using Welvetix.SmartTracing;
using Utils;
using Logger = Utils.Logger;

namespace Utils
{
	public class SmartTraceSource
	{
		readonly ILoggedUserContext _context;
		readonly object _objLock = new object();
		readonly TraceSource _traceSource;

		public SmartTraceSource(string name, SourceLevels defaultLevel, ILoggedUserContext userContext = null)
		{
			_traceSource = new TraceSource(name, defaultLevel);
			_context = userContext;

			// Only the source named "ProcessorTrace" with a user context gets verbose plus
			// activity tracing and a Trace.log listener; the default listener is dropped when it
			// comes first, so output goes to the file.
			if (name == "ProcessorTrace")
			{
				if (userContext != null)
				{
					_traceSource.Switch.Level = SourceLevels.Verbose | SourceLevels.ActivityTracing;

					if (_traceSource.Listeners[0].Name == "Default")
					{
						_traceSource.Listeners.RemoveAt(0);
					}

					_traceSource.Listeners.Add(new SmartTraceListener(Path.Combine(userContext.ProfileDirPath, "Trace.log")));
				}
			}
		}

		public SmartTraceHandle CreateTraceContext(object activitySymbol, Guid activityId, string contextName, string contextParamsFormat = null, params object[] contextParams)
		{
			return new SmartTraceHandle(this, activitySymbol, activityId, contextName, contextParamsFormat, contextParams);
		}
		public void TraceEventEx(TraceEventType type, string sourceName, string format, params object[] parameters)
		{
			lock (_objLock)
			{
				// Information, Warning and Error reach Logger even when the switch filters them
				// out below; Verbose, Start, Stop and other types go only to listeners.
				switch (type)
				{
					case TraceEventType.Information:
					case TraceEventType.Warning:
					case TraceEventType.Error:
						if (_context == null)
						{
							Utils.Logger.WriteText(format, parameters);
						}
						else
						{
							Utils.Logger.WriteText(_context, format, parameters);
						}

						break;
				}

				if (!_traceSource.Switch.ShouldTrace(type) || _traceSource.Listeners == null || _traceSource.Listeners.Count == 0)
				{
					return;
				}

				foreach (TraceListener listener in _traceSource.Listeners)
				{
					// A call with no extra arguments passes an empty array, not null, so the
					// format still goes through string.Format.
					listener.TraceEvent(new TraceEventCache(), sourceName, type, 0, parameters != null ? string.Format(format, parameters) : format);
					// With Trace.AutoFlush set, each listener is flushed after every event, so the
					// file is current after each write.
					if (Trace.AutoFlush)
					{
						listener.Flush();
					}
				}
			}
		}

		public void TraceException( Exception e )
		{
			lock (_objLock)
			{
				if (_context == null)
				{
					Utils.Logger.WriteException( e);
				}
				else
				{
					Utils.Logger.WriteException( _context, e);
				}
				
				// The exception always reaches Logger; listeners get the full e.ToString() text as
				// an Error with an empty source name.
				if (!_traceSource.Switch.ShouldTrace(TraceEventType.Error))
					return;

				foreach (TraceListener listener in _traceSource.Listeners)
				{
					listener.TraceEvent(new TraceEventCache(), string.Empty, TraceEventType.Error, 0, e.ToString());
					if (Trace.AutoFlush)
					{
						listener.Flush();
					}
				}		
			}
		}

		public void TraceEvent(TraceEventType type, string format, params object[] parameters)
		{
			// Unlike TraceInformation and TraceVerbose, this passes the source's own name to the
			// listeners.
			this.TraceEventEx(type, _traceSource.Name, format, parameters);
		}

		public void TraceInformation(string format, params object[] parameters)
		{
			this.TraceEventEx(TraceEventType.Information, string.Empty, format, parameters);
		}

		public void TraceVerbose(string format, params object[] parameters)
		{
			this.TraceEventEx(TraceEventType.Verbose, string.Empty, format, parameters);
		}

		/// <summary>
		/// Transfers go only to listeners and never to Logger.
		/// </summary>
		public void TraceTransferEx(Guid newActivity, string sourceName, string format, params object[] parameters)
		{
			lock (_objLock)
			{
				if (!_traceSource.Switch.ShouldTrace(TraceEventType.Transfer) 
					|| _traceSource.Listeners == null || _traceSource.Listeners.Count == 0)
				{
					return;
				}
				
				foreach (TraceListener listener in _traceSource.Listeners)
				{
					listener.TraceTransfer(new TraceEventCache(), sourceName, 0, parameters != null ? string.Format(format, parameters) : format, newActivity);
					if (Trace.AutoFlush)
						listener.Flush();
				}
			}
		}

		public void TraceTransfer(Guid newActivity, string format, params object[] parameters)
		{
			this.TraceTransferEx(newActivity, string.Empty, format, parameters);
		}

		public void Flush()
		{
			lock (_objLock)
			{
				foreach (TraceListener listener in _traceSource.Listeners)
					listener.Flush();
			}
		}
	}
}
