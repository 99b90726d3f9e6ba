namespace IBardCore.OnlineBackup
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [GeneratedCode("System.Web.Services", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class GetUrlsDictByLangCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetUrlsDictByLangCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public GetUrlsDictByLangResponse Result
        {
            get {
            this.RaiseExceptionIfNecessary();
            return (GetUrlsDictByLangResponse) this.results[0];
             }
        }
    }

    [Serializable]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class GetUrlsDictByLangResponse
    {
        private xmlUrlsDictionary dictionaryField;
        private IBardWSError errorField;

        [XmlElement("dict", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xmlUrlsDictionary Dictionary
        {
            get {
            return this.dictionaryField; }
            set {
            this.dictionaryField = value;
             }
        }

        [XmlElement("err", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get {
            return this.errorField; }
            set {
            this.errorField = value;
             }
        }
    }

    [GeneratedCode("System.Web.Services", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class GetUserCredentialsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetUserCredentialsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public GetUserCredentialsResponse Result
        {
            get {
            this.RaiseExceptionIfNecessary();
            return (GetUserCredentialsResponse) this.results[0];
             }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    public class GetUserCredentialsResponse
    {
        private Credentials credentialField;
        private IBardWSError errorField;

        [XmlElement("cred", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Credentials Credential
        {
            get {
            return this.credentialField; }
            set {
            this.credentialField = value;
             }
        }

        [XmlElement("err", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get {
            return this.errorField; }
            set {
            this.errorField = value;
             }
        }
    }

    [GeneratedCode("System.Web.Services", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class GetUserMessageCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetUserMessageCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public GetUserMessageResponse Result
        {
            get {
            this.RaiseExceptionIfNecessary();
            return (GetUserMessageResponse) this.results[0];
             }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class GetUserMessageResponse
    {
        private MessageInfo messageField;
        private IBardWSError errorField;

        [XmlElement("mess", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MessageInfo Message
        {
            get {
            return this.messageField; }
            set {
            this.messageField = value;
             }
        }

        [XmlElement("err", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get {
            return this.errorField; }
            set {
            this.errorField = value;
             }
        }
    }

    [GeneratedCode("System.Web.Services", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class GetUserProfileCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetUserProfileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public GetUserProfileResponse Result
        {
            get {
            this.RaiseExceptionIfNecessary();
            return (GetUserProfileResponse) this.results[0];
             }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    public class GetUserProfileResponse
    {
        private UserProfile profileField;
        private IBardWSError errorField;

        [XmlElement("up", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UserProfile Profile
        {
            get {
            return this.profileField; }
            set {
            this.profileField = value;
             }
        }

        [XmlElement("err", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get {
            return this.errorField; }
            set {
            this.errorField = value;
             }
        }
    }

    [GeneratedCode("System.Web.Services", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class GetUserSettingsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetUserSettingsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public GetUserSettingsResponse Result
        {
            get {
            this.RaiseExceptionIfNecessary();
            return (GetUserSettingsResponse) this.results[0];
             }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    public class GetUserSettingsResponse
    {
        private UserSettings settingsField;
        private IBardWSError errorField;

        [XmlElement("s", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UserSettings Settings
        {
            get {
            return this.settingsField; }
            set {
            this.settingsField = value;
             }
        }

        [XmlElement("err", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get {
            return this.errorField; }
            set {
            this.errorField = value;
             }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    public class GetUsersSharingBy
    {
        private string lastLoginField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lastLogin
        {
            get {
            return this.lastLoginField; }
            set {
            this.lastLoginField = value;
             }
        }
    }

    [GeneratedCode("System.Web.Services", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class GetUsersSharingByCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetUsersSharingByCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public GetUsersSharingByResponse Result
        {
            get {
            this.RaiseExceptionIfNecessary();
            return (GetUsersSharingByResponse) this.results[0];
             }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    public class GetUsersSharingByResponse
    {
        private UserLoginListPart userLoginsListPartField;
        private IBardWSError errorField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UserLoginListPart userLoginsListPart
        {
            get {
            return this.userLoginsListPartField; }
            set {
            this.userLoginsListPartField = value;
             }
        }

        [XmlElement("err", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get {
            return this.errorField; }
            set {
            this.errorField = value;
             }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    public class GetUsersSharingWith
    {
        private string lastLoginField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lastLogin
        {
            get {
            return this.lastLoginField; }
            set {
            this.lastLoginField = value;
             }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.Web.Services", "4.7.2053.0")]
    public class GetUsersSharingWithCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetUsersSharingWithCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public GetUsersSharingWithResponse Result
        {
            get {
            this.RaiseExceptionIfNecessary();
            return (GetUsersSharingWithResponse) this.results[0];
             }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    public class GetUsersSharingWithResponse
    {
        private UserLoginListPart userLoginsListPartField;
        private IBardWSError errorField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UserLoginListPart userLoginsListPart
        {
            get {
            return this.userLoginsListPartField; }
            set {
            this.userLoginsListPartField = value;
             }
        }

        [XmlElement("err", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get {
            return this.errorField; }
            set {
            this.errorField = value;
             }
        }
    }

    [Serializable]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class GetWebLoginHash
    {
        private int tagField;

        private bool tagFieldSpecified;

        private string loginNameField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tag
        {
            get {
            return this.tagField; }
            set {
            this.tagField = value;
             }
        }

        [XmlIgnore]
        public bool tagSpecified
        {
            get {
            return this.tagFieldSpecified; }
            set {
            this.tagFieldSpecified = value;
             }
        }

        [XmlElement("p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LoginName
        {
            get {
            return this.loginNameField; }
            set {
            this.loginNameField = value;
             }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.Web.Services", "4.7.2053.0")]
    public class GetWebLoginHashCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetWebLoginHashCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public GetWebLoginHashResponse Result
        {
            get {
            this.RaiseExceptionIfNecessary();
            return (GetWebLoginHashResponse) this.results[0];
             }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    public class GetWebLoginHashResponse
    {
        private string hashField;
        private IBardWSError errorField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hash
        {
            get {
            return this.hashField; }
            set {
            this.hashField = value;
             }
        }

        [XmlElement("err", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get {
            return this.errorField; }
            set {
            this.errorField = value;
             }
        }
    }

    [Serializable]
    [XmlType(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class Group
    {
        private string groupNameField;

        private string groupHashField;

        private string adminMSISDNField;

        private string productField;

        private bool isAdminField;

        private string statusField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string groupName
        {
            get {
            return this.groupNameField; }
            set {
            this.groupNameField = value;
             }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string groupHash
        {
            get {
            return this.groupHashField; }
            set {
            this.groupHashField = value;
             }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string adminMSISDN
        {
            get {
            return this.adminMSISDNField; }
            set {
            this.adminMSISDNField = value;
             }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string product
        {
            get {
            return this.productField; }
            set {
            this.productField = value;
             }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isAdmin
        {
            get {
            return this.isAdminField; }
            set {
            this.isAdminField = value;
             }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string status
        {
            get {
            return this.statusField; }
            set {
            this.statusField = value;
             }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    public class HasDescendantSharedToWrite
    {
        private long dirIdField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long dirId
        {
            get {
            return this.dirIdField; }
            set {
            this.dirIdField = value;
             }
        }
    }

    [GeneratedCode("System.Web.Services", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class HasDescendantSharedToWriteCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal HasDescendantSharedToWriteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public HasDescendantSharedToWriteResponse Result
        {
            get {
            this.RaiseExceptionIfNecessary();
            return (HasDescendantSharedToWriteResponse) this.results[0];
             }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    public class HasDescendantSharedToWriteResponse
    {
        private bool returnValueField;
        private IBardWSError errorField;

        [XmlElement("ret", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ReturnValue
        {
            get {
            return this.returnValueField; }
            set {
            this.returnValueField = value;
             }
        }

        [XmlElement("err", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get {
            return this.errorField; }
            set {
            this.errorField = value;
             }
        }
    }

    [DebuggerStepThrough]
    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [Serializable]
    public class HasSynchronizedDescendant
    {
        private string dirIBardPathField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dirIBardPath
        {
            get {
            return this.dirIBardPathField; }
            set {
            this.dirIBardPathField = value;
             }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.Web.Services", "4.7.2053.0")]
    public class HasSynchronizedDescendantCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal HasSynchronizedDescendantCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public HasSynchronizedDescendantResponse Result
        {
            get {
            this.RaiseExceptionIfNecessary();
            return (HasSynchronizedDescendantResponse) this.results[0];
             }
        }
    }

    [XmlType(Namespace="http://garlazo.session.ejb.ws.galrarix.dalnerix.com/")]
    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    public class HasSynchronizedDescendantResponse
    {
        private bool returnValueField;
        private IBardWSError errorField;

        [XmlElement("ret", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ReturnValue
        {
            get {
            return this.returnValueField; }
            set {
            this.returnValueField = value;
             }
        }

        [XmlElement("err", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get {
            return this.errorField; }
            set {
            this.errorField = value;
             }
        }
    }

    [Serializable]
    [XmlType(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [DebuggerStepThrough]
    public class IBardPathListPart
    {
        private string[] pathField;

        private bool lastPartField;

        [XmlElement("path", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] path
        {
            get {
            return this.pathField; }
            set {
            this.pathField = value;
             }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool lastPart
        {
            get {
            return this.lastPartField; }
            set {
            this.lastPartField = value;
             }
        }
    }
}
