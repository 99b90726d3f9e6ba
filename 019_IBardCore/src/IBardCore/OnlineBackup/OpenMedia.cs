namespace IBardCore.OnlineBackup
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class LoginResult
    {

        private  int uidField;
        [System.Xml.Serialization.XmlElementAttribute("uid", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int UserId
        {
            get
            {
                return uidField;
            }
            set
            {
                uidField = value;
            }
        }

        private  string uhashField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uhash
        {
            get
            {
                return uhashField;
            }
            set
            {
                uhashField = value;
            }
        }

        private  string userhashField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string userhash
        {
            get
            {
                return userhashField;
            }
            set
            {
                userhashField = value;
            }
        }

        private  System.DateTime expField;
        [System.Xml.Serialization.XmlElementAttribute("exp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime ExpiryDate
        {
            get
            {
                return expField;
            }
            set
            {
                expField = value;
            }
        }

        private  bool expFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpiryDateSpecified
        {
            get
            {
                return expFieldSpecified;
            }
            set
            {
                expFieldSpecified = value;
            }
        }

        private  string infoField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string info
        {
            get
            {
                return infoField;
            }
            set
            {
                infoField = value;
            }
        }

        private  string verField;
        [System.Xml.Serialization.XmlElementAttribute("ver", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Version
        {
            get
            {
                return verField;
            }
            set
            {
                verField = value;
            }
        }

        private  bool veravField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool verav
        {
            get
            {
                return veravField;
            }
            set
            {
                veravField = value;
            }
        }

        private  bool veravFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool veravSpecified
        {
            get
            {
                return veravFieldSpecified;
            }
            set
            {
                veravFieldSpecified = value;
            }
        }

        private  bool sqlavField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool sqlav
        {
            get
            {
                return sqlavField;
            }
            set
            {
                sqlavField = value;
            }
        }

        private  bool sqlavFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sqlavSpecified
        {
            get
            {
                return sqlavFieldSpecified;
            }
            set
            {
                sqlavFieldSpecified = value;
            }
        }

        private  bool compressavField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool compressav
        {
            get
            {
                return compressavField;
            }
            set
            {
                compressavField = value;
            }
        }

        private  bool compressavFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool compressavSpecified
        {
            get
            {
                return compressavFieldSpecified;
            }
            set
            {
                compressavFieldSpecified = value;
            }
        }

        private  string emilField;
        [System.Xml.Serialization.XmlElementAttribute("emil", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Email
        {
            get
            {
                return emilField;
            }
            set
            {
                emilField = value;
            }
        }

        private  string loginField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string login
        {
            get
            {
                return loginField;
            }
            set
            {
                loginField = value;
            }
        }

        private  Computer[] sesField;
        [System.Xml.Serialization.XmlElementAttribute("ses", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Computer[] ses
        {
            get
            {
                return sesField;
            }
            set
            {
                sesField = value;
            }
        }

        private  bool admField;
        [System.Xml.Serialization.XmlElementAttribute("adm", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IsAdmin
        {
            get
            {
                return admField;
            }
            set
            {
                admField = value;
            }
        }

        private  bool admFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsAdminSpecified
        {
            get
            {
                return admFieldSpecified;
            }
            set
            {
                admFieldSpecified = value;
            }
        }

        private  bool caField;
        [System.Xml.Serialization.XmlElementAttribute("ca", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool CanAccess
        {
            get
            {
                return caField;
            }
            set
            {
                caField = value;
            }
        }

        private  bool caFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanAccessSpecified
        {
            get
            {
                return caFieldSpecified;
            }
            set
            {
                caFieldSpecified = value;
            }
        }

        private  bool paField;
        [System.Xml.Serialization.XmlElementAttribute("pa", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool PasswordAuth
        {
            get
            {
                return paField;
            }
            set
            {
                paField = value;
            }
        }

        private  bool paFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PasswordAuthSpecified
        {
            get
            {
                return paFieldSpecified;
            }
            set
            {
                paFieldSpecified = value;
            }
        }

        private  string esshField;
        [System.Xml.Serialization.XmlElementAttribute("essh", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EncryptedShell
        {
            get
            {
                return esshField;
            }
            set
            {
                esshField = value;
            }
        }

        private  string[] rsField;
        [System.Xml.Serialization.XmlElementAttribute("rs", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] rs
        {
            get
            {
                return rsField;
            }
            set
            {
                rsField = value;
            }
        }

        private  string[] wsField;
        [System.Xml.Serialization.XmlElementAttribute("ws", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] ws
        {
            get
            {
                return wsField;
            }
            set
            {
                wsField = value;
            }
        }

        private  string[] esField;
        [System.Xml.Serialization.XmlElementAttribute("es", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] es
        {
            get
            {
                return esField;
            }
            set
            {
                esField = value;
            }
        }

        private  string[] saField;
        [System.Xml.Serialization.XmlElementAttribute("sa", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] sa
        {
            get
            {
                return saField;
            }
            set
            {
                saField = value;
            }
        }

        private  string[] homeField;
        [System.Xml.Serialization.XmlElementAttribute("home", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] home
        {
            get
            {
                return homeField;
            }
            set
            {
                homeField = value;
            }
        }

        private  long mifsField;
        [System.Xml.Serialization.XmlElementAttribute("mifs", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long MaxInputFileSize
        {
            get
            {
                return mifsField;
            }
            set
            {
                mifsField = value;
            }
        }

        private  bool mifsFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxInputFileSizeSpecified
        {
            get
            {
                return mifsFieldSpecified;
            }
            set
            {
                mifsFieldSpecified = value;
            }
        }

        private  bool fbField;
        [System.Xml.Serialization.XmlElementAttribute("fb", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool FacebookEnabled
        {
            get
            {
                return fbField;
            }
            set
            {
                fbField = value;
            }
        }

        private  bool fbFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FacebookEnabledSpecified
        {
            get
            {
                return fbFieldSpecified;
            }
            set
            {
                fbFieldSpecified = value;
            }
        }

        private  bool ncField;
        [System.Xml.Serialization.XmlElementAttribute("nc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool NotifyChanges
        {
            get
            {
                return ncField;
            }
            set
            {
                ncField = value;
            }
        }

        private  bool ncFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NotifyChangesSpecified
        {
            get
            {
                return ncFieldSpecified;
            }
            set
            {
                ncFieldSpecified = value;
            }
        }

        private  bool encField;
        [System.Xml.Serialization.XmlElementAttribute("enc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool Encryption
        {
            get
            {
                return encField;
            }
            set
            {
                encField = value;
            }
        }

        private  bool encFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EncryptionSpecified
        {
            get
            {
                return encFieldSpecified;
            }
            set
            {
                encFieldSpecified = value;
            }
        }

        private  bool twsField;
        [System.Xml.Serialization.XmlElementAttribute("tws", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool TwoWayStorage
        {
            get
            {
                return twsField;
            }
            set
            {
                twsField = value;
            }
        }

        private  bool twsFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TwoWayStorageSpecified
        {
            get
            {
                return twsFieldSpecified;
            }
            set
            {
                twsFieldSpecified = value;
            }
        }

        private  bool apiField;
        [System.Xml.Serialization.XmlElementAttribute("api", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ApiEnabled
        {
            get
            {
                return apiField;
            }
            set
            {
                apiField = value;
            }
        }

        private  bool apiFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ApiEnabledSpecified
        {
            get
            {
                return apiFieldSpecified;
            }
            set
            {
                apiFieldSpecified = value;
            }
        }

        private  long mfsField;
        [System.Xml.Serialization.XmlElementAttribute("mfs", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long MaxFileSize
        {
            get
            {
                return mfsField;
            }
            set
            {
                mfsField = value;
            }
        }

        private  bool mfsFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxFileSizeSpecified
        {
            get
            {
                return mfsFieldSpecified;
            }
            set
            {
                mfsFieldSpecified = value;
            }
        }

        private  int msaField;
        [System.Xml.Serialization.XmlElementAttribute("msa", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int MaxSessionAttempts
        {
            get
            {
                return msaField;
            }
            set
            {
                msaField = value;
            }
        }

        private  bool msaFieldSpecified;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxSessionAttemptsSpecified
        {
            get
            {
                return msaFieldSpecified;
            }
            set
            {
                msaFieldSpecified = value;
            }
        }

        private  short vlField;
        [System.Xml.Serialization.XmlElementAttribute("vl", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public short ValidityLevel
        {
            get
            {
                return vlField;
            }
            set
            {
                vlField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class LoginSSO
    {

        private  ContextSSO ctxField;
        [System.Xml.Serialization.XmlElementAttribute("ctx", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContextSSO Context
        {
            get
            {
                return ctxField;
            }
            set
            {
                ctxField = value;
            }
        }

        private  string verField;
        [System.Xml.Serialization.XmlElementAttribute("ver", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Version
        {
            get
            {
                return verField;
            }
            set
            {
                verField = value;
            }
        }

        private  string langField;
        [System.Xml.Serialization.XmlElementAttribute("lang", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Language
        {
            get
            {
                return langField;
            }
            set
            {
                langField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LoginSSOCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal LoginSSOCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public LoginSSOResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((LoginSSOResponse)(this.results[0]));
            }
        }
    }
}
