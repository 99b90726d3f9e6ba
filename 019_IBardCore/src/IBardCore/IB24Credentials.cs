/*
 * Holds one user's login, password, SID, email, system login and two auto-login flags, and guards
 * every property read and write with a lock on a sync object. Three public paths build an
 * instance: from a user name and password, by copying another ISidCredentials with a new password,
 * or from a serialization stream. GetObjectData and the serialization constructor must agree on
 * seven entry names, and the constructor infers Version from the optional entries it finds.
 * Equality and hashing rest on Login, Sid and Password only.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Security.Principal;
using Utils;
using Utils.Helpers;

namespace IBardCore {
    [Serializable]
    public class IB24Credentials : JalraNia.RemoteCommunication.ISidCredentials, ISerializable {
        /// <summary>
        /// Not serialized, so every constructor must assign it; the user-name constructor takes it
        /// from the caller, so several objects can share one lock.
        /// </summary>
        [NonSerialized] private readonly object
            // synchronization objects:
            _syncObject; // object used to auto-sync the class

        private string /*email of the user*/
            _email;

        // interface properties
        private readonly string /*login (lower case)*/
            _login;

        /// <summary>
        /// Only the serialization constructor sets this; instances built any other way report 0.
        /// </summary>
        [NonSerialized] private readonly int _version;

        private string _password;

        private string _sid;

        //------------------
        // authorization properties:

        private string _systemLogin;

        /// <summary>
        /// Streams written before these fields existed lack the entries, and the serialization
        /// constructor then leaves the flags false.
        /// </summary>
        [OptionalField(VersionAdded = 2)] private bool _autoLoginGui;
        [OptionalField(VersionAdded = 3)] private bool _autoLoginByService;


        /// <summary>
        /// Built on the first Equals call and reused by all instances after that.
        /// </summary>
        private static EqualityHelper<IB24Credentials>.EqualityHelperComparer<IB24Credentials> _equalityComparer;

        /// <summary>
        /// Leaves _email and _systemLogin null and gives the object its own lock.
        /// </summary>
        private IB24Credentials() {
            _login = String.Empty; _password = String.Empty; _sid = String.Empty;

            _syncObject = new object();
        } // end IB24Credentials

        /// <param name="userName">login for the credentials object</param>
        /// <param name="password">associated password</param>
        /// <exception cref="ArgumentException"></exception>
        public IB24Credentials(string userName, string password, string sid, object externalLock) {
            // Lowercasing here throws on a null userName; the copying constructor does not
            // lowercase.
            _login    = userName.ToLower();
            _password = password;
            // Only a null sid falls back to the current Windows user's SID; an empty string is
            // kept and rejected just below.
            _sid      = sid ?? WindowsPrincipalHelper.UserSid;
            // Every property locks on this object, so a null externalLock makes the first property
            // access throw.
            _syncObject = externalLock;
            if( string.IsNullOrEmpty(_sid) ) {
                Logger.WriteText( Environment.StackTrace );
                throw new ArgumentException("Sid is null or empty" );
            }
            // Reached only for a null sid, because an empty one already threw; for example, a null
            // sid with a non-empty current-user SID is logged and construction continues.
            if( string.IsNullOrEmpty(sid) ) {
                Logger.WriteText( "SID is null - reverting to current user SID" );
                Logger.WriteText( Environment.StackTrace );
            }
        } // IB24Credentials

        /// <exception cref="ArgumentException"></exception>
        public IB24Credentials(JalraNia.RemoteCommunication.ISidCredentials otherCredentials, string password) {
            // Login is copied as given, so it keeps the source's casing, and equality with a
            // lowercased instance is case-sensitive.
            _login    = otherCredentials.Login;
            _password = password;
            _sid      = otherCredentials.Sid;
            _email    = otherCredentials.Email;
            _systemLogin = otherCredentials.SystemLogin;
            _autoLoginGui       = otherCredentials.AutoLoginGui;
            _autoLoginByService = otherCredentials.AutoLoginByService;

            // Unlike the user-name constructor, the copy gets a private lock rather than sharing
            // the source's.
            _syncObject = new object();

            if( string.IsNullOrEmpty(_sid) ) {
                Logger.WriteText( Environment.StackTrace );
                throw new ArgumentException("Sid is null or empty" );
            }
        } // IB24Credentials

        /// <summary>
        /// This constructor is needed by serialization
        /// </summary>
        public IB24Credentials( SerializationInfo info, StreamingContext context ) {
            // Version starts at 1 and rises as optional entries appear; whichever flag entry is
            // read last decides it, so a stream written by GetObjectData reads back as 3. Unknown
            // entry names are ignored.
            _version    = 1;

            _syncObject = new object();
            foreach( var entry in info ) {
                switch( entry.Name ) {
                    case "Login":    _login               = (string)entry.Value; break;
                    case "SysLogin": _systemLogin         = (string)entry.Value; break;
                    case "Password": _password            = (string)entry.Value; break;
                    case "Email":    _email               = (string)entry.Value; break;
                    case "Sid":      _sid                 = (string)entry.Value; break;
                    case "AutoLoginGui":
                            _autoLoginGui       = (bool)entry.Value;
                            _version            = 2;
                            break;
                    case "AutoLoginByService":
                            _autoLoginByService = (bool)entry.Value;
                            _version            = 3;
                            break;
                } // end switch
            } // end foreach
        } // end IB24Credentials

        public virtual string Sid {
            get {
                // Operation
                lock( _syncObject )
                    return _sid;
            } // end Sid.get
            set {
                lock( _syncObject )
                    _sid          = value;
            } // end Sid.set
        }  // end Sid

        public string Login {
            get {
                lock( _syncObject )
                    return _login;
            }
        } // end Login

        public string SystemLogin {
            get {
                lock( _syncObject )
                    return _systemLogin;
            }
            set {
                lock( _syncObject )
                    _systemLogin          = value;
            } // end SystemLogin.set
        }  // end SystemLogin

        public string Password {
            get {
                string
                    result;

                // The value is copied under the lock and returned after the lock is released.
                lock( _syncObject )
                    result                = _password;
                // Result
                return result;
            } // end Password.get
            set {
                lock( _syncObject )
                    _password             = value;
            } // end Password.set
        } // end Password

        public string Email {
            get {
                lock( _syncObject )
                    return _email;
            } // end Email.get
            set {
                lock( _syncObject )
                    _email                = value;
            } // end Email.set
        } // end Email

        public bool AutoLoginGui {
            get {
                lock( _syncObject )
                    return _autoLoginGui;
            }
            set {
                lock( _syncObject )
                    _autoLoginGui= value;
            } // end AutoLoginGui.set
        } // end AutoLoginGui

        public bool AutoLoginByService {
            get {
                lock( _syncObject )
                    return _autoLoginByService;
            }
            set {
                lock( _syncObject )
                    _autoLoginByService = value;
            }
        }

        /// <summary>
        /// used by serialization
        /// </summary>
        public int Version {
            get {
                lock( _syncObject )
                    return _version;
            }
        }

        /// <summary>
        /// The hash uses Password, Login and Sid, the same fields that equality compares.
        /// </summary>
        public override int GetHashCode() {
            return EqualityHelper<IB24Credentials>.GetHashCode(Password, Login, Sid);
        }

        public override bool Equals(object obj) {
            return EqualityHelper<IB24Credentials>.Equals(this, obj, _equalityComparer ?? (_equalityComparer = IB24CredentialsComparer));
        }

        public bool Equals(IB24Credentials other) {
            return Equals((object)other);
        }

        /// <summary>
        /// Two nulls are equal; a null and a non-null are not, and Equals is never called on a null
        /// left operand.
        /// </summary>
        public static bool operator ==(IB24Credentials obj1, IB24Credentials obj2) {
            if( !ReferenceEquals( obj1, null ) ) return obj1.Equals(obj2);
            return ReferenceEquals( obj2, null );
        }

        public static bool operator !=(IB24Credentials obj1, IB24Credentials obj2) {
            return !(obj1 == obj2);
        }

        /// <summary>
        /// Entry names must match the cases in the serialization constructor, or the value is
        /// ignored on reading.
        /// </summary>
        public void GetObjectData( SerializationInfo info, StreamingContext context ) {
            info.AddValue( "Login", _login );
            info.AddValue( "SysLogin", _systemLogin );
            info.AddValue( "Password", _password );
            info.AddValue( "Email", _email );
            info.AddValue( "Sid", _sid );
            info.AddValue( "AutoLoginGui", _autoLoginGui );
            info.AddValue( "AutoLoginByService", _autoLoginByService );
        } // end GetObjectData

        /// <summary>
        /// Email, SystemLogin and the auto-login flags play no part, so credentials that differ
        /// only there compare equal.
        /// </summary>
        private static bool IB24CredentialsComparer(IB24Credentials c, IB24Credentials e) {
            return c.Login == e.Login && c.Sid == e.Sid && c.Password == e.Password;
        }
    } // end IB24Credentials
} // end namespace IBardCore
