using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace IBardCore.OnlineBackup
{
    public partial class OnlineBackupBean : SoapHttpClientProtocol
    {
        public void getBvGroupsAsync(getBvGroups getBvGroups1) { getBvGroupsAsync(getBvGroups1, null); }

        public void getBvGroupsAsync(getBvGroups getBvGroups1, object userState)
        {
            if ((this.getBvGroupsOperationCompleted == null))
            {
                this.getBvGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBvGroupsOperationCompleted);
            }
            this.InvokeAsync(StringResolver.GetString(627449618), new object[] {
                        getBvGroups1}, this.getBvGroupsOperationCompleted, userState);
        }

        private void OngetBvGroupsOperationCompleted(object arg)
        {
            if ((this.bvGroupsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bvGroupsCompleted(this, new getBvGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getGroupsResponse", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)]
        public getGroupsResponse getGroups([XmlElement("getGroups", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)] getGroups getGroups1)
        {
            object[] results = this.Invoke(StringResolver.GetString(627449600), new object[] {
                        getGroups1});
            return ((getGroupsResponse)(results[0]));
        }

        public void getGroupsAsync(getGroups getGroups1) { getGroupsAsync(getGroups1, null); }

        public void getGroupsAsync(getGroups getGroups1, object userState)
        {
            if ((this.getGroupsOperationCompleted == null))
            {
                this.getGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetGroupsOperationCompleted);
            }
            this.InvokeAsync(StringResolver.GetString(627449600), new object[] {
                        getGroups1}, this.getGroupsOperationCompleted, userState);
        }

        private void OngetGroupsOperationCompleted(object arg)
        {
            if ((this.groupsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.groupsCompleted(this, new getGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getIbGroupsResponse", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)]
        public getIbGroupsResponse getIbGroups([XmlElement("getIbGroups", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)] getIbGroups getIbGroups1)
        {
            object[] results = this.Invoke(StringResolver.GetString(627449648), new object[] {
                        getIbGroups1});
            return ((getIbGroupsResponse)(results[0]));
        }

        public void getIbGroupsAsync(getIbGroups getIbGroups1) { getIbGroupsAsync(getIbGroups1, null); }

        public void getIbGroupsAsync(getIbGroups getIbGroups1, object userState)
        {
            if ((this.getIbGroupsOperationCompleted == null))
            {
                this.getIbGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIbGroupsOperationCompleted);
            }
            this.InvokeAsync(StringResolver.GetString(627449648), new object[] {
                        getIbGroups1}, this.getIbGroupsOperationCompleted, userState);
        }

        private void OngetIbGroupsOperationCompleted(object arg)
        {
            if ((this.ibGroupsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ibGroupsCompleted(this, new getIbGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapHeaderAttribute("session")]
        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getPushMessagesResponse", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)]
        public getPushMessagesResponse getPushMessages([XmlElement("getPushMessages", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)] getPushMessages getPushMessages1)
        {
            object[] results = this.Invoke(StringResolver.GetString(627449638), new object[] {
                        getPushMessages1});
            return ((getPushMessagesResponse)(results[0]));
        }

        public void getPushMessagesAsync(getPushMessages getPushMessages1) { getPushMessagesAsync(getPushMessages1, null); }

        public void getPushMessagesAsync(getPushMessages getPushMessages1, object userState)
        {
            if ((this.getPushMessagesOperationCompleted == null))
            {
                this.getPushMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPushMessagesOperationCompleted);
            }
            this.InvokeAsync(StringResolver.GetString(627449638), new object[] {
                        getPushMessages1}, this.getPushMessagesOperationCompleted, userState);
        }

        private void OngetPushMessagesOperationCompleted(object arg)
        {
            if ((this.pushMessagesCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.pushMessagesCompleted(this, new getPushMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState) { base.CancelAsync(userState); }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (((url == null)
                        || (url == string.Empty)))
            {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024)
                        && (string.Compare(wsUri.Host, StringResolver.GetString(627449544), System.StringComparison.OrdinalIgnoreCase) == 0)))
            {
                return true;
            }
            return false;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class RegulationsCheckResult
    {
        private string redirectUrlField;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string redirectUrl
        {
            get { return this.redirectUrlField; }
            set { this.redirectUrlField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class RemoteFileDetail
    {
        private string rpField;

        private bool isField;

        [XmlElement("rp", Form = XmlSchemaForm.Unqualified)]
        public string RemotePath
        {
            get { return this.rpField; }
            set { this.rpField = value; }
        }

        [XmlElement("is", Form = XmlSchemaForm.Unqualified)]
        public bool IsFolder
        {
            get { return this.isField; }
            set { this.isField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class Rid
    {
        private string rField;

        [XmlElement("r", Form = XmlSchemaForm.Unqualified)]
        public string Value
        {
            get { return this.rField; }
            set { this.rField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/")]
    public class SendInvitation
    {
        private string destinationEmailField;

        private int accountTypeIdField;

        private bool accountTypeIdFieldSpecified;

        private string appLangField;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string destinationEmail
        {
            get { return this.destinationEmailField; }
            set { this.destinationEmailField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public int accountTypeId
        {
            get { return this.accountTypeIdField; }
            set { this.accountTypeIdField = value; }
        }

        [XmlIgnore()]
        public bool accountTypeIdSpecified
        {
            get { return this.accountTypeIdFieldSpecified; }
            set { this.accountTypeIdFieldSpecified = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string appLang
        {
            get { return this.appLangField; }
            set { this.appLangField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [DebuggerStepThroughAttribute()]
    public class SendInvitationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal SendInvitationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public SendInvitationResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((SendInvitationResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/")]
    public class SendInvitationResponse
    {
        private IBardWSError errField;

        [XmlElement("err", Form = XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get { return this.errField; }
            set { this.errField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class SendLogsReport
    {
        private string commField;

        private byte[] laField;

        private byte[] lsField;

        [XmlElement("comm", Form = XmlSchemaForm.Unqualified)]
        public string Comment
        {
            get { return this.commField; }
            set { this.commField = value; }
        }

        [XmlElement("la", Form = XmlSchemaForm.Unqualified, DataType = "base64Binary")]
        public byte[] LogArchive
        {
            get { return this.laField; }
            set { this.laField = value; }
        }

        [XmlElement("ls", Form = XmlSchemaForm.Unqualified, DataType = "base64Binary")]
        public byte[] LogSummary
        {
            get { return this.lsField; }
            set { this.lsField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [DebuggerStepThroughAttribute()]
    public class SendLogsReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal SendLogsReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public SendLogsReportResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((SendLogsReportResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class SendLogsReportResponse
    {
        private bool resField;

        private bool resFieldSpecified;

        private IBardWSError errField;

        [XmlElement("res", Form = XmlSchemaForm.Unqualified)]
        public bool Success
        {
            get { return this.resField; }
            set { this.resField = value; }
        }

        [XmlIgnore()]
        public bool resSpecified
        {
            get { return this.resFieldSpecified; }
            set { this.resFieldSpecified = value; }
        }

        [XmlIgnore()]
        public bool SuccessSpecified
        {
            get { return this.resFieldSpecified; }
            set { this.resFieldSpecified = value; }
        }

        [XmlElement("err", Form = XmlSchemaForm.Unqualified)]
        public IBardWSError Error
        {
            get { return this.errField; }
            set { this.errField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class SessionInfo
    {
        private string ssoTokenField;

        private string ssoServerField;

        private string asURLField;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ssoToken
        {
            get { return this.ssoTokenField; }
            set { this.ssoTokenField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ssoServer
        {
            get { return this.ssoServerField; }
            set { this.ssoServerField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string asURL
        {
            get { return this.asURLField; }
            set { this.asURLField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlRoot("session", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)]
    [XmlType(Namespace = "http://www.w3.org/2001/XMLSchema")]
    public class @string : SoapHeader
    {

        private string[] textField;

        [XmlText()]
        public string[] Text
        {
            get { return this.textField; }
            set { this.textField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class SynchronizedFile
    {
        private string ibPathField;

        private System.DateTime aCdField;

        private bool aCdFieldSpecified;

        private System.DateTime aMdField;

        private bool aMdFieldSpecified;

        private int aCuField;

        private bool aCuFieldSpecified;

        private int aMuField;

        private bool aMuFieldSpecified;

        private long idField;

        private string uSidField;

        private string fNameField;

        private bool twField;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ibPath
        {
            get { return this.ibPathField; }
            set { this.ibPathField = value; }
        }

        [XmlElement("aCd", Form = XmlSchemaForm.Unqualified)]
        public System.DateTime CreatedDate
        {
            get { return this.aCdField; }
            set { this.aCdField = value; }
        }

        [XmlIgnore()]
        public bool aCdSpecified
        {
            get { return this.aCdFieldSpecified; }
            set { this.aCdFieldSpecified = value; }
        }

        [XmlIgnore()]
        public bool CreatedDateSpecified
        {
            get { return this.aCdFieldSpecified; }
            set { this.aCdFieldSpecified = value; }
        }

        [XmlElement("aMd", Form = XmlSchemaForm.Unqualified)]
        public System.DateTime ModifiedDate
        {
            get { return this.aMdField; }
            set { this.aMdField = value; }
        }

        [XmlIgnore()]
        public bool aMdSpecified
        {
            get { return this.aMdFieldSpecified; }
            set { this.aMdFieldSpecified = value; }
        }

        [XmlIgnore()]
        public bool ModifiedDateSpecified
        {
            get { return this.aMdFieldSpecified; }
            set { this.aMdFieldSpecified = value; }
        }

        [XmlElement("aCu", Form = XmlSchemaForm.Unqualified)]
        public int CreatedBy
        {
            get { return this.aCuField; }
            set { this.aCuField = value; }
        }

        [XmlIgnore()]
        public bool aCuSpecified
        {
            get { return this.aCuFieldSpecified; }
            set { this.aCuFieldSpecified = value; }
        }

        [XmlIgnore()]
        public bool CreatedBySpecified
        {
            get { return this.aCuFieldSpecified; }
            set { this.aCuFieldSpecified = value; }
        }

        [XmlElement("aMu", Form = XmlSchemaForm.Unqualified)]
        public int ModifiedBy
        {
            get { return this.aMuField; }
            set { this.aMuField = value; }
        }

        [XmlIgnore()]
        public bool aMuSpecified
        {
            get { return this.aMuFieldSpecified; }
            set { this.aMuFieldSpecified = value; }
        }

        [XmlIgnore()]
        public bool ModifiedBySpecified
        {
            get { return this.aMuFieldSpecified; }
            set { this.aMuFieldSpecified = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public long Id
        {
            get { return this.idField; }
            set { this.idField = value; }
        }

        [XmlElement("uSid", Form = XmlSchemaForm.Unqualified)]
        public string UserSid
        {
            get { return this.uSidField; }
            set { this.uSidField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string fName
        {
            get { return this.fNameField; }
            set { this.fNameField = value; }
        }

        [XmlElement("tw", Form = XmlSchemaForm.Unqualified)]
        public bool Tracked
        {
            get { return this.twField; }
            set { this.twField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
    public class SynchronizedFileListPart
    {
        private SynchronizedFile[] sFileField;

        private bool lastPartField;

        [XmlElement("sFile", Form = XmlSchemaForm.Unqualified)]
        public SynchronizedFile[] sFile
        {
            get { return this.sFileField; }
            set { this.sFileField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool lastPart
        {
            get { return this.lastPartField; }
            set { this.lastPartField = value; }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [DebuggerStepThroughAttribute()]
    public class PingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal PingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public PingResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((PingResponse)(this.results[0]));
            }
        }
    }
}
