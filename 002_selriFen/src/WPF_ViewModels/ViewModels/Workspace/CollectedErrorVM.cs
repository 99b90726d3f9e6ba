/*
 * Wraps a CollectedError so WPF can bind to it, turning its raw fields into display strings. The
 * constructor subscribes to the error's PropertyChanged, and the handler re-raises the names of
 * the derived properties: time changes raise ErrorTime, and repeat-count changes raise Message.
 * Every getter reads straight from the wrapped error, so the view model holds no copy of its
 * values. Message types and subsystems are mapped to text, and an unknown value throws.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using JalraNia.HighLevelLogic.GUI;
using selriFen.Properties;
using Utils;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
	public class CollectedErrorVM : INotifyPropertyChanged
	{
		/// <summary>
		/// Single source for every property; set once in the constructor and never replaced.
		/// </summary>
		private readonly CollectedError _error;

		public CollectedErrorVM(CollectedError error)
		{
			_error = error;
			// Without this subscription, bound views would not refresh ErrorTime or Message when
			// the underlying error changes.
			_error.PropertyChanged += ErrorOnPropertyChanged;
		}

		private void ErrorOnPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			// ErrorTime shows only EndErrorTime, but a change to StartErrorTime also raises it.
			if (args.PropertyName == "StartErrorTime" || args.PropertyName == "EndErrorTime")
			{
				OnPropertyChanged("ErrorTime");
			}
            if (args.PropertyName == "RepeatCount")
            {
                // Message embeds RepeatCount, so a count change must refresh Message too.
                OnPropertyChanged("Message");
            }
        }

		public string Message
		{
			get
			{
				// For example, a RepeatCount of 3 and a message of "Disk full" give "Disk full
				// (x3)". A count of 1 adds no suffix, while a count of 0 gives " (x0)".
				string repeat = RepeatCount == 1 ? "" : " (x" + RepeatCount + ")";
				return _error.Message + repeat;
			}
			set { _error.Message = value; }
		}

		public MessageType MessageType
		{
			get { return _error.MessageType_; }
		}

		public string MessageTypeText
		{
			get { return MessageTypeToLocalizedString(_error.MessageType_); }
		}

		private string MessageTypeToLocalizedString(MessageType messageType)
		{
			// Only Error and Information are accepted; any other value throws ArgumentException
			// from the MessageTypeText getter.
			if (messageType == MessageType.Error)
			{
				return Resources.CEF_Error;
			}
			else if (messageType == MessageType.Information)
			{
				return Resources.CEF_Information;
			}
			else throw new ArgumentException();
		}

		private int MessageTypeToImageIndex(MessageType messageType)
		{
			if (messageType == MessageType.Error)
			{
				return 0;
			}
			else if (messageType == MessageType.Information)
			{
				return 1;
			}
			else throw new ArgumentException();
		}

		public string ErrorTime
		{
			get
			{
				// Uses the current culture's short date and short time, joined by a space.
				string t = FormatTime(_error.EndErrorTime);
				return t;
			}
		}

		public string FormatTime(DateTime dateTime)
		{
			return string.Format("{0} {1}", dateTime.ToShortDateString(), dateTime.ToShortTimeString());
		}

		protected MessageType MessageType_
		{
			get { return _error.MessageType_; }
		}

		public string Subsystem
		{
			get { return SubsystemToLocalizedString(_error.Subsystem_); }
		}

		private string SubsystemToLocalizedString(CollectedError.Subsystem subsystem)
		{
			// Subsystem labels are fixed literals, unlike the message-type text, which comes from
			// Resources.
			switch (subsystem)
			{
				case CollectedError.Subsystem.NotSet:
					return "*<brak danych>";
				case CollectedError.Subsystem.ApplicationDatabase:
					return "*Baza danych";
				case CollectedError.Subsystem.Backup:
					return "*Backup";
                case CollectedError.Subsystem.UserActions:
                    return "*Akcje użytkownika";
				default:
					// A Subsystem value without a case here makes the Subsystem getter throw.
					throw new ArgumentOutOfRangeException("subsystem");
			}
		}

		public int RepeatCount
		{
			get { return _error.RepeatCount; }
		}

		public Exception Exception
		{
			get { return _error.Exception; }
		}

		#region Generated code
#pragma warning disable 1591

		public event PropertyChangedEventHandler PropertyChanged;

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		protected void OnPropertyChanged(string propName) { OnPropertyChanged(new PropertyChangedEventArgs(propName)); }

		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// Copying the event to a local keeps a handler removed by another thread between the
			// check and the call from causing a null invocation.
			PropertyChangedEventHandler changed = PropertyChanged;

			if (changed != null)
			{
				changed(this, e);
			}
		}

		/// <summary>
		/// Warns the developer if this object does not have
		/// a public property with the specified name. This 
		/// method does not exist in a Release build.
		/// </summary>
		[Conditional("DEBUG")]
		[DebuggerStepThrough]
		public void VerifyPropertyName(string propertyName)
		{
			// Verify that the property name matches a real,  
			// public, instance property on this object.
			if (TypeDescriptor.GetProperties(this)[propertyName] == null)
			{
				string msg = "Invalid property name: " + propertyName;

				if (this.ThrowOnInvalidPropertyName)
					throw new Exception(msg);
			}
		}

		/// <summary>
		/// Defaults to true, so VerifyPropertyName throws on an unknown name in Debug builds.
		/// </summary>
		private bool throwOnInvalidPropertyName = true;

		/// <summary>
		/// Returns whether an exception is thrown
		/// when an invalid property name is passed to the VerifyPropertyName method.
		/// The default value is true.
		/// </summary>
		public bool ThrowOnInvalidPropertyName
		{
			get { return throwOnInvalidPropertyName; }
			set { throwOnInvalidPropertyName = value; }
		}

#pragma warning restore 1591
		#endregion
	}
}
