namespace IBardCore.OnlineBackup
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/")]
    public class LogOutResponse
    {

        private  IBardWSError errField;
        [System.Xml.Serialization.XmlElementAttribute("err", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get
            {
                return errField;
            }
            set
            {
                errField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class MessageInfo
    {

        private  string linkField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string link
        {
            get
            {
                return linkField;
            }
            set
            {
                linkField = value;
            }
        }

        private  bool hasMessField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool hasMess
        {
            get
            {
                return hasMessField;
            }
            set
            {
                hasMessField = value;
            }
        }

        private  bool isMoreField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isMore
        {
            get
            {
                return isMoreField;
            }
            set
            {
                isMoreField = value;
            }
        }

        private  string titleField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string title
        {
            get
            {
                return titleField;
            }
            set
            {
                titleField = value;
            }
        }
    }
}
