using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using DebuggerStepThroughAttribute = System.Diagnostics.DebuggerStepThroughAttribute;

namespace IBardCore.OnlineBackup
{
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public partial class FileV1ListPart
    {
        private FileV1[] fileField;

        private bool lastPartField;

        /// <remarks/>
        [XmlElementAttribute("file", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FileV1[] file
        {
            get
            {
                return fileField;
            }
            set
            {
                fileField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool lastPart
        {
            get
            {
                return lastPartField;
            }
            set
            {
                lastPartField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [DebuggerStepThroughAttribute]
    public partial class GetOldUserFilesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetOldUserFilesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public GetOldUserFilesResponse Result {
            get {
                RaiseExceptionIfNecessary();
                return ((GetOldUserFilesResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public partial class FileV1 : BaseFile
    {
        private string olField;

        private bool vField;

        private string lpField;

        private string stField;

        private bool raField;

        private long psField;

        private bool psFieldSpecified;

        private System.DateTime pmdField;

        private bool pmdFieldSpecified;

        private string pmdsField;

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ol {
            get {
                return this.olField;
            }
            set {
                this.olField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool v {
            get
            {
                return this.vField;
            }
            set
            {
                this.vField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lp {
            get {
                return this.lpField;
            }
            set {
                this.lpField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string st {
            get {
                return this.stField;
            }
            set {
                this.stField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ra {
            get {
                return this.raField;
            }
            set {
                this.raField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long ps {
            get {
                return this.psField;
            }
            set {
                this.psField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool psSpecified {
            get {
                return this.psFieldSpecified;
            }
            set {
                this.psFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime pmd {
            get
            {
                return this.pmdField;
            }
            set
            {
                this.pmdField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool pmdSpecified {
            get {
                return this.pmdFieldSpecified;
            }
            set {
                this.pmdFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pmds {
            get {
                return this.pmdsField;
            }
            set {
                this.pmdsField = value;
            }
        }
    }


    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public partial class GetOldUserFilesResponse {
        private FileV1ListPart filesPartField;

        private IBardWSError errField;

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FileV1ListPart filesPart {
            get {
                return filesPartField;
            }
            set {
                filesPartField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError err {
            get {
                return errField;
            }
            set {
                errField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public partial class GetOldUserFiles {
        private long lastIdField;

        private bool lastIdFieldSpecified;

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long lastId {
            get {
                return lastIdField;
            }
            set {
                lastIdField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool lastIdSpecified {
            get
            {
                return this.lastIdFieldSpecified;
            }
            set
            {
                this.lastIdFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [DebuggerStepThroughAttribute]
    public partial class SSOGetWebLoginHashCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal SSOGetWebLoginHashCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public SSOGetWebLoginHashResponse Result {
            get {
                RaiseExceptionIfNecessary();
                return ((SSOGetWebLoginHashResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/")]
    public partial class SSOGetWebLoginHashResponse {
        private string hashField;

        private IBardWSError errField;

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hash {
            get {
                return hashField;
            }
            set {
                hashField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError err {
            get {
                return errField;
            }
            set {
                errField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/")]
    public partial class SSOGetWebLoginHash {
        private int tagField;

        private bool tagFieldSpecified;

        private string pField;

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tag {
            get {
                return tagField;
            }
            set {
                tagField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool tagSpecified {
            get {
                return tagFieldSpecified;
            }
            set {
                tagFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string p {
            get {
                return pField;
            }
            set {
                pField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [DebuggerStepThroughAttribute]
    public partial class SSOLoginCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal SSOLoginCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public SSOLoginResponse Result {
            get {
                RaiseExceptionIfNecessary();
                return ((SSOLoginResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/")]
    public partial class SSOLogin {
        private Context ctxField;

        private string verField;

        private string langField;

        private string loSidField;

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Context ctx {
            get {
                return ctxField;
            }
            set {
                ctxField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ver {
            get {
                return verField;
            }
            set {
                verField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lang {
            get {
                return langField;
            }
            set {
                langField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string loSid {
            get {
                return loSidField;
            }
            set {
                loSidField = value;
            }
        }
    }
}
