/*
 * Serializable record of one error to report, built from either an exception or a plain message
 * and tagged with a subsystem and a MessageType. The exception constructors translate the message
 * through ExceptionMessageTranslator and take the MessageType from a MessageTypedAttribute on the
 * exception's class, falling back to Error. StartErrorTime, EndErrorTime and RepeatCount raise
 * PropertyChanged, so a bound view refreshes when they change; the other properties raise nothing.
 */
namespace JalraNia.HighLevelLogic.GUI
{
    using System;
    using JalraNia.HighLevelLogic.Exceptions;
    using Language;
    using System.Diagnostics;
    using System.ComponentModel;
    using Utils;

    [Serializable]
    public class CollectedError : INotifyPropertyChanged
    {
        /// <summary>
        /// An alias has the same underlying number as its target, so Subsystem.Transfer ==
        /// Subsystem.BackupSubsystem is true, and a switch cannot list an alias and its target as
        /// separate cases.
        /// </summary>
        public enum Subsystem
        {
            None,
            Database,
            BackupSubsystem,
            UserActions,
            // Names the callers use for the same subsystems (the client shows these four).
            NotSet = None,
            ApplicationDatabase = Database,
            Backup = BackupSubsystem,
            FileTransfers = BackupSubsystem,
            Transfer = BackupSubsystem,
            Synchronization = BackupSubsystem,
            WorkingCopies = BackupSubsystem,
            CymeVel = BackupSubsystem,
            ClientAPI = UserActions
        }

        private Exception _exception = null;
        /// <summary>
        /// New errors notify the user unless a caller clears NotifyUser.
        /// </summary>
        private bool _notifyUser = true;
        private string message;

        private DateTime _startErrorTime;
        private DateTime _endErrorTime;

        private MessageType messageType;
        private Subsystem subsystem;
        private int repeatCount;
        private bool windowed = false;

        /// <summary>
        /// Both times get the moment of creation, the type defaults to Error and RepeatCount starts
        /// at 1. PropertyChanged is raised here, but nothing can have subscribed yet.
        /// </summary>
        public CollectedError()
        {
            this.StartErrorTime = DateTime.Now;
            this.EndErrorTime = DateTime.Now;
            this.MessageType_ = MessageType.Error;
            this.Subsystem_ = Subsystem.None;
            this.RepeatCount = 1;
        }

        public CollectedError(Exception exception)
            : this()
        {
            this.Exception = exception;
            this.Message = ExceptionMessageTranslator.TranslateExceptionMessage(exception);
            // GetType() gives the runtime class, so a marked derived exception is found even when
            // it was caught as Exception; an unmarked one keeps the Error set by this().
            MessageTypedAttribute attr = MessageTypedAttribute.GetAttributeValue(exception.GetType());
            if (attr != null)
            {
                this.MessageType_ = attr.MessageType;
            }
        }

        /// <summary>
        /// this(exception) runs first, so this Subsystem_ replaces the None set by the
        /// parameterless constructor.
        /// </summary>
        public CollectedError(Exception exception, Subsystem subsystem)
            : this(exception)
        {
            this.Subsystem_ = subsystem;
        }

        public CollectedError(string message)
            : this()
        {
            this.Message = message;
        }

        public CollectedError(string message, Subsystem subsystem)
            : this(message)
        {
            this.Subsystem_ = subsystem;
        }

        public Exception Exception
        {
            get
            {
                return _exception;
            }
            set
            {
                _exception = value;
            }
        }

        public bool NotifyUser
        {
            get
            {
                return _notifyUser;
            }
            set
            {
                _notifyUser = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        public bool IsWindowed
        {
            get
            {
                return this.windowed;
            }
            set
            {
                this.windowed = value;
            }
        }

        public DateTime StartErrorTime
        {
            get
            {
                return _startErrorTime;
            }
            set
            {
                _startErrorTime = value;
                OnPropertyChanged("StartErrorTime");
            }
        }

        public DateTime EndErrorTime
        {
            get
            {
                return _endErrorTime;
            }
            set
            {
                _endErrorTime = value;
                OnPropertyChanged("EndErrorTime");
            }
        }

        public MessageType MessageType_
        {
            get
            {
                return this.messageType;
            }
            set
            {
                this.messageType = value;
            }
        }

        public Subsystem Subsystem_
        {
            get
            {
                return this.subsystem;
            }
            set
            {
                this.subsystem = value;
            }
        }

        public int RepeatCount
        {
            get
            {
                return this.repeatCount;
            }
            set
            {
                this.repeatCount = value;
                OnPropertyChanged("RepeatCount");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// Copies the event to a local first, so a handler removed by another thread between the
        /// check and the call cannot leave a null to invoke.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
              var handler = PropertyChanged;
            
            if(handler != null)
            
                {handler(this, e);}
        }
        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are compiled away in other builds.
        /// It looks the name up in TypeDescriptor's property list and throws only while
        /// ThrowOnInvalidPropertyName is true, which is its default.
        /// </summary>
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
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

        public bool ThrowOnInvalidPropertyName { get; set; } = true;
    }
}
