namespace IBardCore.OnlineBackup
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class LoginSSOResponse
    {

        private  LoginResult loginResultField;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LoginResult loginResult
        {
            get
            {
                return loginResultField;
            }
            set
            {
                loginResultField = value;
            }
        }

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
}
