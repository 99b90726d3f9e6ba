namespace IBardCore.OnlineBackup {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class Urls {
        
        private string ibField;
        
        private string hField;
        
        private string fField;
        
        private string cField;
        
        private string rField;
        
        private string x32Field;
        
        private string x64Field;
        
        private string sqlelField;
        
        [System.Xml.Serialization.XmlElementAttribute("ib", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IbardUrl {
            get {
                return this.ibField;
            }
            set {
                this.ibField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("h", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HostUrl {
            get {
                return this.hField;
            }
            set {
                this.hField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("f", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FtpUrl {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("c", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ContentUrl {
            get {
                return this.cField;
            }
            set {
                this.cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("r", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ReportUrl {
            get {
                return this.rField;
            }
            set {
                this.rField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("x32", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Windows32Url {
            get {
                return this.x32Field;
            }
            set {
                this.x32Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("x64", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Windows64Url {
            get {
                return this.x64Field;
            }
            set {
                this.x64Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sqlel {
            get {
                return this.sqlelField;
            }
            set {
                this.sqlelField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class xmlStringToStringDictionaryEntry {
        
        private string keyField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(xmlUrlsDictionary))]
    public class xmlStringToStringDictionary {
        
        private xmlStringToStringDictionaryEntry[] dictField;
        
        [System.Xml.Serialization.XmlElementAttribute("dict", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xmlStringToStringDictionaryEntry[] dict {
            get {
                return this.dictField;
            }
            set {
                this.dictField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class UserProfile {
        
        private string lField;
        
        private string eField;
        
        private string nField;
        
        private string snField;
        
        private string stField;
        
        private string ctField;
        
        private string pcField;
        
        private string hnField;
        
        private string cField;
        
        private string cmpField;
        
        private string nipField;
        
        private string pField;
        
        private System.DateTime bdField;
        
        private bool bdFieldSpecified;
        
        private string atField;
        
        private long asField;
        
        private System.DateTime aedField;
        
        private bool aedFieldSpecified;
        
        private bool icField;
        
        private bool icFieldSpecified;
        
        private byte[] avField;
        
        [System.Xml.Serialization.XmlElementAttribute("l", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Language {
            get {
                return this.lField;
            }
            set {
                this.lField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("e", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Email {
            get {
                return this.eField;
            }
            set {
                this.eField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("n", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FirstName {
            get {
                return this.nField;
            }
            set {
                this.nField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LastName {
            get {
                return this.snField;
            }
            set {
                this.snField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("st", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string State {
            get {
                return this.stField;
            }
            set {
                this.stField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ct", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string City {
            get {
                return this.ctField;
            }
            set {
                this.ctField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("pc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PostalCode {
            get {
                return this.pcField;
            }
            set {
                this.pcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("hn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HouseNumber {
            get {
                return this.hnField;
            }
            set {
                this.hnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("c", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Country {
            get {
                return this.cField;
            }
            set {
                this.cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cmp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Company {
            get {
                return this.cmpField;
            }
            set {
                this.cmpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("nip", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TaxId {
            get {
                return this.nipField;
            }
            set {
                this.nipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Phone {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime BirthDate {
            get {
                return this.bdField;
            }
            set {
                this.bdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BirthDateSpecified {
            get {
                return this.bdFieldSpecified;
            }
            set {
                this.bdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("at", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Address {
            get {
                return this.atField;
            }
            set {
                this.atField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("as", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long StorageSize {
            get {
                return this.asField;
            }
            set {
                this.asField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("aed", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime AccountExpireDate {
            get {
                return this.aedField;
            }
            set {
                this.aedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccountExpireDateSpecified {
            get {
                return this.aedFieldSpecified;
            }
            set {
                this.aedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ic", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IsConfirmed {
            get {
                return this.icField;
            }
            set {
                this.icField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsConfirmedSpecified {
            get {
                return this.icFieldSpecified;
            }
            set {
                this.icFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("av", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")]
        public byte[] Avatar {
            get {
                return this.avField;
            }
            set {
                this.avField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class User {
        
        private string loginField;
        
        private string nameField;
        
        private string cityField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string login {
            get {
                return this.loginField;
            }
            set {
                this.loginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string city {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class UserSettings {
        
        private string cnField;
        
        private bool rlField;
        
        private bool pmField;
        
        [System.Xml.Serialization.XmlElementAttribute("cn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ConnectionName {
            get {
                return this.cnField;
            }
            set {
                this.cnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rl", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool RememberLogin {
            get {
                return this.rlField;
            }
            set {
                this.rlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("pm", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool PushMessages {
            get {
                return this.pmField;
            }
            set {
                this.pmField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class UserFilePrivileges {
        
        private string ulField;
        
        private bool rpField;
        
        private bool wpField;
        
        [System.Xml.Serialization.XmlElementAttribute("ul", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UserLogin {
            get {
                return this.ulField;
            }
            set {
                this.ulField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ReadPermitted {
            get {
                return this.rpField;
            }
            set {
                this.rpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("wp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool WritePermitted {
            get {
                return this.wpField;
            }
            set {
                this.wpField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class XmlRemoteCommand {
        
        private int idField;
        
        private string commandField;
        
        private System.DateTime expireField;
        
        private bool expireFieldSpecified;
        
        private string statField;
        
        private string outField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string command {
            get {
                return this.commandField;
            }
            set {
                this.commandField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime expire {
            get {
                return this.expireField;
            }
            set {
                this.expireField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expireSpecified {
            get {
                return this.expireFieldSpecified;
            }
            set {
                this.expireFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("stat", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Status {
            get {
                return this.statField;
            }
            set {
                this.statField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("out", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Output {
            get {
                return this.outField;
            }
            set {
                this.outField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class UserLoginListPart {
        
        private string[] ulField;
        
        private bool lastPartField;
        
        [System.Xml.Serialization.XmlElementAttribute("ul", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] ul {
            get {
                return this.ulField;
            }
            set {
                this.ulField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool lastPart {
            get {
                return this.lastPartField;
            }
            set {
                this.lastPartField = value;
            }
        }
    }
}
