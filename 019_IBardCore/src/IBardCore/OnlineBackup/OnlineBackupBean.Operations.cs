// The proxy slices that were lost, written for the build in the generated style of the slices beside
// this file: the missing operations of OnlineBackupBean, the completion delegates of every event and the
// event arguments the slices create (OnlineBackupBean.Operations.cs), and the request, response and data
// classes that Consumer and the result wrappers read and write (OnlineBackupBean.Data.cs). No WSDL is
// in the repo, so element names follow the members the callers use.
#pragma warning disable 1591

namespace IBardCore.OnlineBackup {
    
    
    public partial class OnlineBackupBean : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDatabaseBackupFileResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetDatabaseBackupFileResponse GetDatabaseBackupFile([System.Xml.Serialization.XmlElementAttribute("GetDatabaseBackupFile", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetDatabaseBackupFile GetDatabaseBackupFile1) {
            object[] results = this.Invoke("GetDatabaseBackupFile", new object[] {
                        GetDatabaseBackupFile1});
            return ((GetDatabaseBackupFileResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetDatabaseBackupFileAsync(GetDatabaseBackupFile GetDatabaseBackupFile1) {
            this.GetDatabaseBackupFileAsync(GetDatabaseBackupFile1, null);
        }
        
        /// <remarks/>
        public void GetDatabaseBackupFileAsync(GetDatabaseBackupFile GetDatabaseBackupFile1, object userState) {
            if ((this.GetDatabaseBackupFileOperationCompleted == null)) {
                this.GetDatabaseBackupFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDatabaseBackupFileOperationCompleted);
            }
            this.InvokeAsync("GetDatabaseBackupFile", new object[] {
                        GetDatabaseBackupFile1}, this.GetDatabaseBackupFileOperationCompleted, userState);
        }
        
        private void OnGetDatabaseBackupFileOperationCompleted(object arg) {
            if ((this.getDatabaseBackupFileHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDatabaseBackupFileHandler(this, new GetDatabaseBackupFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDatabaseBackupIdByNamesResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetDatabaseBackupIdByNamesResponse GetDatabaseBackupIdByNames([System.Xml.Serialization.XmlElementAttribute("GetDatabaseBackupIdByNames", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetDatabaseBackupIdByNames GetDatabaseBackupIdByNames1) {
            object[] results = this.Invoke("GetDatabaseBackupIdByNames", new object[] {
                        GetDatabaseBackupIdByNames1});
            return ((GetDatabaseBackupIdByNamesResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetDatabaseBackupIdByNamesAsync(GetDatabaseBackupIdByNames GetDatabaseBackupIdByNames1) {
            this.GetDatabaseBackupIdByNamesAsync(GetDatabaseBackupIdByNames1, null);
        }
        
        /// <remarks/>
        public void GetDatabaseBackupIdByNamesAsync(GetDatabaseBackupIdByNames GetDatabaseBackupIdByNames1, object userState) {
            if ((this.GetDatabaseBackupIdByNamesOperationCompleted == null)) {
                this.GetDatabaseBackupIdByNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDatabaseBackupIdByNamesOperationCompleted);
            }
            this.InvokeAsync("GetDatabaseBackupIdByNames", new object[] {
                        GetDatabaseBackupIdByNames1}, this.GetDatabaseBackupIdByNamesOperationCompleted, userState);
        }
        
        private void OnGetDatabaseBackupIdByNamesOperationCompleted(object arg) {
            if ((this.getDatabaseBackupIdByNamesHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDatabaseBackupIdByNamesHandler(this, new GetDatabaseBackupIdByNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDescendantSyncRootsResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetDescendantSyncRootsResponse GetDescendantSyncRoots([System.Xml.Serialization.XmlElementAttribute("GetDescendantSyncRoots", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetDescendantSyncRoots GetDescendantSyncRoots1) {
            object[] results = this.Invoke("GetDescendantSyncRoots", new object[] {
                        GetDescendantSyncRoots1});
            return ((GetDescendantSyncRootsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetDescendantSyncRootsAsync(GetDescendantSyncRoots GetDescendantSyncRoots1) {
            this.GetDescendantSyncRootsAsync(GetDescendantSyncRoots1, null);
        }
        
        /// <remarks/>
        public void GetDescendantSyncRootsAsync(GetDescendantSyncRoots GetDescendantSyncRoots1, object userState) {
            if ((this.GetDescendantSyncRootsOperationCompleted == null)) {
                this.GetDescendantSyncRootsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDescendantSyncRootsOperationCompleted);
            }
            this.InvokeAsync("GetDescendantSyncRoots", new object[] {
                        GetDescendantSyncRoots1}, this.GetDescendantSyncRootsOperationCompleted, userState);
        }
        
        private void OnGetDescendantSyncRootsOperationCompleted(object arg) {
            if ((this.getDescendantSyncRootsHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDescendantSyncRootsHandler(this, new GetDescendantSyncRootsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDirChildIdsResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetDirChildIdsResponse GetDirChildIds([System.Xml.Serialization.XmlElementAttribute("GetDirChildIds", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetDirChildIds GetDirChildIds1) {
            object[] results = this.Invoke("GetDirChildIds", new object[] {
                        GetDirChildIds1});
            return ((GetDirChildIdsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetDirChildIdsAsync(GetDirChildIds GetDirChildIds1) {
            this.GetDirChildIdsAsync(GetDirChildIds1, null);
        }
        
        /// <remarks/>
        public void GetDirChildIdsAsync(GetDirChildIds GetDirChildIds1, object userState) {
            if ((this.GetDirChildIdsOperationCompleted == null)) {
                this.GetDirChildIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDirChildIdsOperationCompleted);
            }
            this.InvokeAsync("GetDirChildIds", new object[] {
                        GetDirChildIds1}, this.GetDirChildIdsOperationCompleted, userState);
        }
        
        private void OnGetDirChildIdsOperationCompleted(object arg) {
            if ((this.getDirChildIdsHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDirChildIdsHandler(this, new GetDirChildIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDirChildrenResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetDirChildrenResponse GetDirChildren([System.Xml.Serialization.XmlElementAttribute("GetDirChildren", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetDirChildren GetDirChildren1) {
            object[] results = this.Invoke("GetDirChildren", new object[] {
                        GetDirChildren1});
            return ((GetDirChildrenResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetDirChildrenAsync(GetDirChildren GetDirChildren1) {
            this.GetDirChildrenAsync(GetDirChildren1, null);
        }
        
        /// <remarks/>
        public void GetDirChildrenAsync(GetDirChildren GetDirChildren1, object userState) {
            if ((this.GetDirChildrenOperationCompleted == null)) {
                this.GetDirChildrenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDirChildrenOperationCompleted);
            }
            this.InvokeAsync("GetDirChildren", new object[] {
                        GetDirChildren1}, this.GetDirChildrenOperationCompleted, userState);
        }
        
        private void OnGetDirChildrenOperationCompleted(object arg) {
            if ((this.getDirChildrenHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDirChildrenHandler(this, new GetDirChildrenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDirLastChildRemovalDateResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetDirLastChildRemovalDateResponse GetDirLastChildRemovalDate([System.Xml.Serialization.XmlElementAttribute("GetDirLastChildRemovalDate", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetDirLastChildRemovalDate GetDirLastChildRemovalDate1) {
            object[] results = this.Invoke("GetDirLastChildRemovalDate", new object[] {
                        GetDirLastChildRemovalDate1});
            return ((GetDirLastChildRemovalDateResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetDirLastChildRemovalDateAsync(GetDirLastChildRemovalDate GetDirLastChildRemovalDate1) {
            this.GetDirLastChildRemovalDateAsync(GetDirLastChildRemovalDate1, null);
        }
        
        /// <remarks/>
        public void GetDirLastChildRemovalDateAsync(GetDirLastChildRemovalDate GetDirLastChildRemovalDate1, object userState) {
            if ((this.GetDirLastChildRemovalDateOperationCompleted == null)) {
                this.GetDirLastChildRemovalDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDirLastChildRemovalDateOperationCompleted);
            }
            this.InvokeAsync("GetDirLastChildRemovalDate", new object[] {
                        GetDirLastChildRemovalDate1}, this.GetDirLastChildRemovalDateOperationCompleted, userState);
        }
        
        private void OnGetDirLastChildRemovalDateOperationCompleted(object arg) {
            if ((this.getDirLastChildRemovalDateHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDirLastChildRemovalDateHandler(this, new GetDirLastChildRemovalDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFileResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetFileResponse GetFile([System.Xml.Serialization.XmlElementAttribute("GetFile", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetFile GetFile1) {
            object[] results = this.Invoke("GetFile", new object[] {
                        GetFile1});
            return ((GetFileResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetFileAsync(GetFile GetFile1) {
            this.GetFileAsync(GetFile1, null);
        }
        
        /// <remarks/>
        public void GetFileAsync(GetFile GetFile1, object userState) {
            if ((this.GetFileOperationCompleted == null)) {
                this.GetFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileOperationCompleted);
            }
            this.InvokeAsync("GetFile", new object[] {
                        GetFile1}, this.GetFileOperationCompleted, userState);
        }
        
        private void OnGetFileOperationCompleted(object arg) {
            if ((this.getFileHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFileHandler(this, new GetFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFilePermissionsResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetFilePermissionsResponse GetFilePermissions([System.Xml.Serialization.XmlElementAttribute("GetFilePermissions", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetFilePermissions GetFilePermissions1) {
            object[] results = this.Invoke("GetFilePermissions", new object[] {
                        GetFilePermissions1});
            return ((GetFilePermissionsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetFilePermissionsAsync(GetFilePermissions GetFilePermissions1) {
            this.GetFilePermissionsAsync(GetFilePermissions1, null);
        }
        
        /// <remarks/>
        public void GetFilePermissionsAsync(GetFilePermissions GetFilePermissions1, object userState) {
            if ((this.GetFilePermissionsOperationCompleted == null)) {
                this.GetFilePermissionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFilePermissionsOperationCompleted);
            }
            this.InvokeAsync("GetFilePermissions", new object[] {
                        GetFilePermissions1}, this.GetFilePermissionsOperationCompleted, userState);
        }
        
        private void OnGetFilePermissionsOperationCompleted(object arg) {
            if ((this.getFilePermissionsHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFilePermissionsHandler(this, new GetFilePermissionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFileRemotePathResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetFileRemotePathResponse GetFileRemotePath([System.Xml.Serialization.XmlElementAttribute("GetFileRemotePath", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetFileRemotePath GetFileRemotePath1) {
            object[] results = this.Invoke("GetFileRemotePath", new object[] {
                        GetFileRemotePath1});
            return ((GetFileRemotePathResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetFileRemotePathAsync(GetFileRemotePath GetFileRemotePath1) {
            this.GetFileRemotePathAsync(GetFileRemotePath1, null);
        }
        
        /// <remarks/>
        public void GetFileRemotePathAsync(GetFileRemotePath GetFileRemotePath1, object userState) {
            if ((this.GetFileRemotePathOperationCompleted == null)) {
                this.GetFileRemotePathOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileRemotePathOperationCompleted);
            }
            this.InvokeAsync("GetFileRemotePath", new object[] {
                        GetFileRemotePath1}, this.GetFileRemotePathOperationCompleted, userState);
        }
        
        private void OnGetFileRemotePathOperationCompleted(object arg) {
            if ((this.getFileRemotePathHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFileRemotePathHandler(this, new GetFileRemotePathCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFileSharingInfoResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetFileSharingInfoResponse GetFileSharingInfo([System.Xml.Serialization.XmlElementAttribute("GetFileSharingInfo", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetFileSharingInfo GetFileSharingInfo1) {
            object[] results = this.Invoke("GetFileSharingInfo", new object[] {
                        GetFileSharingInfo1});
            return ((GetFileSharingInfoResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetFileSharingInfoAsync(GetFileSharingInfo GetFileSharingInfo1) {
            this.GetFileSharingInfoAsync(GetFileSharingInfo1, null);
        }
        
        /// <remarks/>
        public void GetFileSharingInfoAsync(GetFileSharingInfo GetFileSharingInfo1, object userState) {
            if ((this.GetFileSharingInfoOperationCompleted == null)) {
                this.GetFileSharingInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileSharingInfoOperationCompleted);
            }
            this.InvokeAsync("GetFileSharingInfo", new object[] {
                        GetFileSharingInfo1}, this.GetFileSharingInfoOperationCompleted, userState);
        }
        
        private void OnGetFileSharingInfoOperationCompleted(object arg) {
            if ((this.getFileSharingInfoHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFileSharingInfoHandler(this, new GetFileSharingInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFileVersionsResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetFileVersionsResponse GetFileVersions([System.Xml.Serialization.XmlElementAttribute("GetFileVersions", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetFileVersions GetFileVersions1) {
            object[] results = this.Invoke("GetFileVersions", new object[] {
                        GetFileVersions1});
            return ((GetFileVersionsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetFileVersionsAsync(GetFileVersions GetFileVersions1) {
            this.GetFileVersionsAsync(GetFileVersions1, null);
        }
        
        /// <remarks/>
        public void GetFileVersionsAsync(GetFileVersions GetFileVersions1, object userState) {
            if ((this.GetFileVersionsOperationCompleted == null)) {
                this.GetFileVersionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileVersionsOperationCompleted);
            }
            this.InvokeAsync("GetFileVersions", new object[] {
                        GetFileVersions1}, this.GetFileVersionsOperationCompleted, userState);
        }
        
        private void OnGetFileVersionsOperationCompleted(object arg) {
            if ((this.getFileVersionsHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFileVersionsHandler(this, new GetFileVersionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFilesRevisionDifferencesResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetFilesRevisionDifferencesResponse GetFilesRevisionDifferences([System.Xml.Serialization.XmlArrayAttribute("GetFilesRevisionDifferences", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute("fr", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=false)] FileRevision[] GetFilesRevisionDifferences1) {
            object[] results = this.Invoke("GetFilesRevisionDifferences", new object[] {
                        GetFilesRevisionDifferences1});
            return ((GetFilesRevisionDifferencesResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUrlsByLangResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetUrlsByLangResponse GetUrlsByLang([System.Xml.Serialization.XmlElementAttribute("GetUrlsByLang", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetUrlsByLang GetUrlsByLang1) {
            object[] results = this.Invoke("GetUrlsByLang", new object[] {
                        GetUrlsByLang1});
            return ((GetUrlsByLangResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUrlsByLangAsync(GetUrlsByLang GetUrlsByLang1) {
            this.GetUrlsByLangAsync(GetUrlsByLang1, null);
        }
        
        /// <remarks/>
        public void GetUrlsByLangAsync(GetUrlsByLang GetUrlsByLang1, object userState) {
            if ((this.GetUrlsByLangOperationCompleted == null)) {
                this.GetUrlsByLangOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUrlsByLangOperationCompleted);
            }
            this.InvokeAsync("GetUrlsByLang", new object[] {
                        GetUrlsByLang1}, this.GetUrlsByLangOperationCompleted, userState);
        }
        
        private void OnGetUrlsByLangOperationCompleted(object arg) {
            if ((this.urlsByLangHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.urlsByLangHandler(this, new GetUrlsByLangCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUrlsDictByLangResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetUrlsDictByLangResponse GetUrlsDictByLang([System.Xml.Serialization.XmlElementAttribute("GetUrlsDictByLang", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetUrlsDictByLang GetUrlsDictByLang1) {
            object[] results = this.Invoke("GetUrlsDictByLang", new object[] {
                        GetUrlsDictByLang1});
            return ((GetUrlsDictByLangResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUrlsDictByLangAsync(GetUrlsDictByLang GetUrlsDictByLang1) {
            this.GetUrlsDictByLangAsync(GetUrlsDictByLang1, null);
        }
        
        /// <remarks/>
        public void GetUrlsDictByLangAsync(GetUrlsDictByLang GetUrlsDictByLang1, object userState) {
            if ((this.GetUrlsDictByLangOperationCompleted == null)) {
                this.GetUrlsDictByLangOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUrlsDictByLangOperationCompleted);
            }
            this.InvokeAsync("GetUrlsDictByLang", new object[] {
                        GetUrlsDictByLang1}, this.GetUrlsDictByLangOperationCompleted, userState);
        }
        
        private void OnGetUrlsDictByLangOperationCompleted(object arg) {
            if ((this.urlsDictByLangHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.urlsDictByLangHandler(this, new GetUrlsDictByLangCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserCredentialsResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetUserCredentialsResponse GetUserCredentials([System.Xml.Serialization.XmlElementAttribute("GetUserCredentials", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetUserCredentials GetUserCredentials1) {
            object[] results = this.Invoke("GetUserCredentials", new object[] {
                        GetUserCredentials1});
            return ((GetUserCredentialsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserCredentialsAsync(GetUserCredentials GetUserCredentials1) {
            this.GetUserCredentialsAsync(GetUserCredentials1, null);
        }
        
        /// <remarks/>
        public void GetUserCredentialsAsync(GetUserCredentials GetUserCredentials1, object userState) {
            if ((this.GetUserCredentialsOperationCompleted == null)) {
                this.GetUserCredentialsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserCredentialsOperationCompleted);
            }
            this.InvokeAsync("GetUserCredentials", new object[] {
                        GetUserCredentials1}, this.GetUserCredentialsOperationCompleted, userState);
        }
        
        private void OnGetUserCredentialsOperationCompleted(object arg) {
            if ((this.userCredentialsHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.userCredentialsHandler(this, new GetUserCredentialsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserMessageResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetUserMessageResponse GetUserMessage([System.Xml.Serialization.XmlElementAttribute("GetUserMessage", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetUserMessage GetUserMessage1) {
            object[] results = this.Invoke("GetUserMessage", new object[] {
                        GetUserMessage1});
            return ((GetUserMessageResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserMessageAsync(GetUserMessage GetUserMessage1) {
            this.GetUserMessageAsync(GetUserMessage1, null);
        }
        
        /// <remarks/>
        public void GetUserMessageAsync(GetUserMessage GetUserMessage1, object userState) {
            if ((this.GetUserMessageOperationCompleted == null)) {
                this.GetUserMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserMessageOperationCompleted);
            }
            this.InvokeAsync("GetUserMessage", new object[] {
                        GetUserMessage1}, this.GetUserMessageOperationCompleted, userState);
        }
        
        private void OnGetUserMessageOperationCompleted(object arg) {
            if ((this.userMessageHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.userMessageHandler(this, new GetUserMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserProfileResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetUserProfileResponse GetUserProfile([System.Xml.Serialization.XmlElementAttribute("GetUserProfile", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetUserProfile GetUserProfile1) {
            object[] results = this.Invoke("GetUserProfile", new object[] {
                        GetUserProfile1});
            return ((GetUserProfileResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserProfileAsync(GetUserProfile GetUserProfile1) {
            this.GetUserProfileAsync(GetUserProfile1, null);
        }
        
        /// <remarks/>
        public void GetUserProfileAsync(GetUserProfile GetUserProfile1, object userState) {
            if ((this.GetUserProfileOperationCompleted == null)) {
                this.GetUserProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserProfileOperationCompleted);
            }
            this.InvokeAsync("GetUserProfile", new object[] {
                        GetUserProfile1}, this.GetUserProfileOperationCompleted, userState);
        }
        
        private void OnGetUserProfileOperationCompleted(object arg) {
            if ((this.userProfileHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.userProfileHandler(this, new GetUserProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserSettingsResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetUserSettingsResponse GetUserSettings([System.Xml.Serialization.XmlElementAttribute("GetUserSettings", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetUserSettings GetUserSettings1) {
            object[] results = this.Invoke("GetUserSettings", new object[] {
                        GetUserSettings1});
            return ((GetUserSettingsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserSettingsAsync(GetUserSettings GetUserSettings1) {
            this.GetUserSettingsAsync(GetUserSettings1, null);
        }
        
        /// <remarks/>
        public void GetUserSettingsAsync(GetUserSettings GetUserSettings1, object userState) {
            if ((this.GetUserSettingsOperationCompleted == null)) {
                this.GetUserSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserSettingsOperationCompleted);
            }
            this.InvokeAsync("GetUserSettings", new object[] {
                        GetUserSettings1}, this.GetUserSettingsOperationCompleted, userState);
        }
        
        private void OnGetUserSettingsOperationCompleted(object arg) {
            if ((this.userSettingsHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.userSettingsHandler(this, new GetUserSettingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUsersSharingByResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetUsersSharingByResponse GetUsersSharingBy([System.Xml.Serialization.XmlElementAttribute("GetUsersSharingBy", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetUsersSharingBy GetUsersSharingBy1) {
            object[] results = this.Invoke("GetUsersSharingBy", new object[] {
                        GetUsersSharingBy1});
            return ((GetUsersSharingByResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUsersSharingByAsync(GetUsersSharingBy GetUsersSharingBy1) {
            this.GetUsersSharingByAsync(GetUsersSharingBy1, null);
        }
        
        /// <remarks/>
        public void GetUsersSharingByAsync(GetUsersSharingBy GetUsersSharingBy1, object userState) {
            if ((this.GetUsersSharingByOperationCompleted == null)) {
                this.GetUsersSharingByOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUsersSharingByOperationCompleted);
            }
            this.InvokeAsync("GetUsersSharingBy", new object[] {
                        GetUsersSharingBy1}, this.GetUsersSharingByOperationCompleted, userState);
        }
        
        private void OnGetUsersSharingByOperationCompleted(object arg) {
            if ((this.usersSharingByHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.usersSharingByHandler(this, new GetUsersSharingByCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUsersSharingWithResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetUsersSharingWithResponse GetUsersSharingWith([System.Xml.Serialization.XmlElementAttribute("GetUsersSharingWith", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetUsersSharingWith GetUsersSharingWith1) {
            object[] results = this.Invoke("GetUsersSharingWith", new object[] {
                        GetUsersSharingWith1});
            return ((GetUsersSharingWithResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUsersSharingWithAsync(GetUsersSharingWith GetUsersSharingWith1) {
            this.GetUsersSharingWithAsync(GetUsersSharingWith1, null);
        }
        
        /// <remarks/>
        public void GetUsersSharingWithAsync(GetUsersSharingWith GetUsersSharingWith1, object userState) {
            if ((this.GetUsersSharingWithOperationCompleted == null)) {
                this.GetUsersSharingWithOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUsersSharingWithOperationCompleted);
            }
            this.InvokeAsync("GetUsersSharingWith", new object[] {
                        GetUsersSharingWith1}, this.GetUsersSharingWithOperationCompleted, userState);
        }
        
        private void OnGetUsersSharingWithOperationCompleted(object arg) {
            if ((this.getUsersSharingWithHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUsersSharingWithHandler(this, new GetUsersSharingWithCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetWebLoginHashResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetWebLoginHashResponse GetWebLoginHash([System.Xml.Serialization.XmlElementAttribute("GetWebLoginHash", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetWebLoginHash GetWebLoginHash1) {
            object[] results = this.Invoke("GetWebLoginHash", new object[] {
                        GetWebLoginHash1});
            return ((GetWebLoginHashResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetWebLoginHashAsync(GetWebLoginHash GetWebLoginHash1) {
            this.GetWebLoginHashAsync(GetWebLoginHash1, null);
        }
        
        /// <remarks/>
        public void GetWebLoginHashAsync(GetWebLoginHash GetWebLoginHash1, object userState) {
            if ((this.GetWebLoginHashOperationCompleted == null)) {
                this.GetWebLoginHashOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetWebLoginHashOperationCompleted);
            }
            this.InvokeAsync("GetWebLoginHash", new object[] {
                        GetWebLoginHash1}, this.GetWebLoginHashOperationCompleted, userState);
        }
        
        private void OnGetWebLoginHashOperationCompleted(object arg) {
            if ((this.getWebLoginHashHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWebLoginHashHandler(this, new GetWebLoginHashCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("HasDescendantSharedToWriteResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public HasDescendantSharedToWriteResponse HasDescendantSharedToWrite([System.Xml.Serialization.XmlElementAttribute("HasDescendantSharedToWrite", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] HasDescendantSharedToWrite HasDescendantSharedToWrite1) {
            object[] results = this.Invoke("HasDescendantSharedToWrite", new object[] {
                        HasDescendantSharedToWrite1});
            return ((HasDescendantSharedToWriteResponse)(results[0]));
        }
        
        /// <remarks/>
        public void HasDescendantSharedToWriteAsync(HasDescendantSharedToWrite HasDescendantSharedToWrite1) {
            this.HasDescendantSharedToWriteAsync(HasDescendantSharedToWrite1, null);
        }
        
        /// <remarks/>
        public void HasDescendantSharedToWriteAsync(HasDescendantSharedToWrite HasDescendantSharedToWrite1, object userState) {
            if ((this.HasDescendantSharedToWriteOperationCompleted == null)) {
                this.HasDescendantSharedToWriteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHasDescendantSharedToWriteOperationCompleted);
            }
            this.InvokeAsync("HasDescendantSharedToWrite", new object[] {
                        HasDescendantSharedToWrite1}, this.HasDescendantSharedToWriteOperationCompleted, userState);
        }
        
        private void OnHasDescendantSharedToWriteOperationCompleted(object arg) {
            if ((this.hasDescendantSharedToWriteHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.hasDescendantSharedToWriteHandler(this, new HasDescendantSharedToWriteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("HasSynchronizedDescendantResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public HasSynchronizedDescendantResponse HasSynchronizedDescendant([System.Xml.Serialization.XmlElementAttribute("HasSynchronizedDescendant", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] HasSynchronizedDescendant HasSynchronizedDescendant1) {
            object[] results = this.Invoke("HasSynchronizedDescendant", new object[] {
                        HasSynchronizedDescendant1});
            return ((HasSynchronizedDescendantResponse)(results[0]));
        }
        
        /// <remarks/>
        public void HasSynchronizedDescendantAsync(HasSynchronizedDescendant HasSynchronizedDescendant1) {
            this.HasSynchronizedDescendantAsync(HasSynchronizedDescendant1, null);
        }
        
        /// <remarks/>
        public void HasSynchronizedDescendantAsync(HasSynchronizedDescendant HasSynchronizedDescendant1, object userState) {
            if ((this.HasSynchronizedDescendantOperationCompleted == null)) {
                this.HasSynchronizedDescendantOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHasSynchronizedDescendantOperationCompleted);
            }
            this.InvokeAsync("HasSynchronizedDescendant", new object[] {
                        HasSynchronizedDescendant1}, this.HasSynchronizedDescendantOperationCompleted, userState);
        }
        
        private void OnHasSynchronizedDescendantOperationCompleted(object arg) {
            if ((this.hasSynchronizedDescendantHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.hasSynchronizedDescendantHandler(this, new HasSynchronizedDescendantCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("InitializeAuthenticationPTCResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public InitializeAuthenticationPTCResponse InitializeAuthenticationPTC([System.Xml.Serialization.XmlElementAttribute("InitializeAuthenticationPTC", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] InitializeAuthenticationPTC InitializeAuthenticationPTC1) {
            object[] results = this.Invoke("InitializeAuthenticationPTC", new object[] {
                        InitializeAuthenticationPTC1});
            return ((InitializeAuthenticationPTCResponse)(results[0]));
        }
        
        /// <remarks/>
        public void InitializeAuthenticationPTCAsync(InitializeAuthenticationPTC InitializeAuthenticationPTC1) {
            this.InitializeAuthenticationPTCAsync(InitializeAuthenticationPTC1, null);
        }
        
        /// <remarks/>
        public void InitializeAuthenticationPTCAsync(InitializeAuthenticationPTC InitializeAuthenticationPTC1, object userState) {
            if ((this.InitializeAuthenticationPTCOperationCompleted == null)) {
                this.InitializeAuthenticationPTCOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInitializeAuthenticationPTCOperationCompleted);
            }
            this.InvokeAsync("InitializeAuthenticationPTC", new object[] {
                        InitializeAuthenticationPTC1}, this.InitializeAuthenticationPTCOperationCompleted, userState);
        }
        
        private void OnInitializeAuthenticationPTCOperationCompleted(object arg) {
            if ((this.initializeAuthenticationPTCHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.initializeAuthenticationPTCHandler(this, new InitializeAuthenticationPTCCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsCorporateAccountResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public IsCorporateAccountResponse IsCorporateAccount([System.Xml.Serialization.XmlElementAttribute("IsCorporateAccount", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] IsCorporateAccount IsCorporateAccount1) {
            object[] results = this.Invoke("IsCorporateAccount", new object[] {
                        IsCorporateAccount1});
            return ((IsCorporateAccountResponse)(results[0]));
        }
        
        /// <remarks/>
        public void IsCorporateAccountAsync(IsCorporateAccount IsCorporateAccount1) {
            this.IsCorporateAccountAsync(IsCorporateAccount1, null);
        }
        
        /// <remarks/>
        public void IsCorporateAccountAsync(IsCorporateAccount IsCorporateAccount1, object userState) {
            if ((this.IsCorporateAccountOperationCompleted == null)) {
                this.IsCorporateAccountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsCorporateAccountOperationCompleted);
            }
            this.InvokeAsync("IsCorporateAccount", new object[] {
                        IsCorporateAccount1}, this.IsCorporateAccountOperationCompleted, userState);
        }
        
        private void OnIsCorporateAccountOperationCompleted(object arg) {
            if ((this.isCorporateAccountHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isCorporateAccountHandler(this, new IsCorporateAccountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsDatabaseFileResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public IsDatabaseFileResponse IsDatabaseFile([System.Xml.Serialization.XmlElementAttribute("IsDatabaseFile", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] IsDatabaseFile IsDatabaseFile1) {
            object[] results = this.Invoke("IsDatabaseFile", new object[] {
                        IsDatabaseFile1});
            return ((IsDatabaseFileResponse)(results[0]));
        }
        
        /// <remarks/>
        public void IsDatabaseFileAsync(IsDatabaseFile IsDatabaseFile1) {
            this.IsDatabaseFileAsync(IsDatabaseFile1, null);
        }
        
        /// <remarks/>
        public void IsDatabaseFileAsync(IsDatabaseFile IsDatabaseFile1, object userState) {
            if ((this.IsDatabaseFileOperationCompleted == null)) {
                this.IsDatabaseFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsDatabaseFileOperationCompleted);
            }
            this.InvokeAsync("IsDatabaseFile", new object[] {
                        IsDatabaseFile1}, this.IsDatabaseFileOperationCompleted, userState);
        }
        
        private void OnIsDatabaseFileOperationCompleted(object arg) {
            if ((this.isDatabaseFileHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isDatabaseFileHandler(this, new IsDatabaseFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsSharedToWriteResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public IsSharedToWriteResponse IsSharedToWrite([System.Xml.Serialization.XmlElementAttribute("IsSharedToWrite", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] IsSharedToWrite IsSharedToWrite1) {
            object[] results = this.Invoke("IsSharedToWrite", new object[] {
                        IsSharedToWrite1});
            return ((IsSharedToWriteResponse)(results[0]));
        }
        
        /// <remarks/>
        public void IsSharedToWriteAsync(IsSharedToWrite IsSharedToWrite1) {
            this.IsSharedToWriteAsync(IsSharedToWrite1, null);
        }
        
        /// <remarks/>
        public void IsSharedToWriteAsync(IsSharedToWrite IsSharedToWrite1, object userState) {
            if ((this.IsSharedToWriteOperationCompleted == null)) {
                this.IsSharedToWriteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsSharedToWriteOperationCompleted);
            }
            this.InvokeAsync("IsSharedToWrite", new object[] {
                        IsSharedToWrite1}, this.IsSharedToWriteOperationCompleted, userState);
        }
        
        private void OnIsSharedToWriteOperationCompleted(object arg) {
            if ((this.isSharedToWriteHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isSharedToWriteHandler(this, new IsSharedToWriteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsSynchronizationRootResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public IsSynchronizationRootResponse IsSynchronizationRoot([System.Xml.Serialization.XmlElementAttribute("IsSynchronizationRoot", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] IsSynchronizationRoot IsSynchronizationRoot1) {
            object[] results = this.Invoke("IsSynchronizationRoot", new object[] {
                        IsSynchronizationRoot1});
            return ((IsSynchronizationRootResponse)(results[0]));
        }
        
        /// <remarks/>
        public void IsSynchronizationRootAsync(IsSynchronizationRoot IsSynchronizationRoot1) {
            this.IsSynchronizationRootAsync(IsSynchronizationRoot1, null);
        }
        
        /// <remarks/>
        public void IsSynchronizationRootAsync(IsSynchronizationRoot IsSynchronizationRoot1, object userState) {
            if ((this.IsSynchronizationRootOperationCompleted == null)) {
                this.IsSynchronizationRootOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsSynchronizationRootOperationCompleted);
            }
            this.InvokeAsync("IsSynchronizationRoot", new object[] {
                        IsSynchronizationRoot1}, this.IsSynchronizationRootOperationCompleted, userState);
        }
        
        private void OnIsSynchronizationRootOperationCompleted(object arg) {
            if ((this.isSynchronizationRootHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isSynchronizationRootHandler(this, new IsSynchronizationRootCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsTwoWaySyncResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public IsTwoWaySyncResponse IsTwoWaySync([System.Xml.Serialization.XmlElementAttribute("IsTwoWaySync", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] IsTwoWaySync IsTwoWaySync1) {
            object[] results = this.Invoke("IsTwoWaySync", new object[] {
                        IsTwoWaySync1});
            return ((IsTwoWaySyncResponse)(results[0]));
        }
        
        /// <remarks/>
        public void IsTwoWaySyncAsync(IsTwoWaySync IsTwoWaySync1) {
            this.IsTwoWaySyncAsync(IsTwoWaySync1, null);
        }
        
        /// <remarks/>
        public void IsTwoWaySyncAsync(IsTwoWaySync IsTwoWaySync1, object userState) {
            if ((this.IsTwoWaySyncOperationCompleted == null)) {
                this.IsTwoWaySyncOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsTwoWaySyncOperationCompleted);
            }
            this.InvokeAsync("IsTwoWaySync", new object[] {
                        IsTwoWaySync1}, this.IsTwoWaySyncOperationCompleted, userState);
        }
        
        private void OnIsTwoWaySyncOperationCompleted(object arg) {
            if ((this.isTwoWaySyncHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isTwoWaySyncHandler(this, new IsTwoWaySyncCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("LogOutResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public LogOutResponse LogOut([System.Xml.Serialization.XmlElementAttribute("LogOut", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] LogOut LogOut1) {
            object[] results = this.Invoke("LogOut", new object[] {
                        LogOut1});
            return ((LogOutResponse)(results[0]));
        }
        
        /// <remarks/>
        public void LogOutAsync(LogOut LogOut1) {
            this.LogOutAsync(LogOut1, null);
        }
        
        /// <remarks/>
        public void LogOutAsync(LogOut LogOut1, object userState) {
            if ((this.LogOutOperationCompleted == null)) {
                this.LogOutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogOutOperationCompleted);
            }
            this.InvokeAsync("LogOut", new object[] {
                        LogOut1}, this.LogOutOperationCompleted, userState);
        }
        
        private void OnLogOutOperationCompleted(object arg) {
            if ((this.logOutHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.logOutHandler(this, new LogOutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("LoginResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public LoginResponse Login([System.Xml.Serialization.XmlElementAttribute("Login", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] Login Login1) {
            object[] results = this.Invoke("Login", new object[] {
                        Login1});
            return ((LoginResponse)(results[0]));
        }
        
        /// <remarks/>
        public void LoginAsync(Login Login1) {
            this.LoginAsync(Login1, null);
        }
        
        /// <remarks/>
        public void LoginAsync(Login Login1, object userState) {
            if ((this.LoginOperationCompleted == null)) {
                this.LoginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginOperationCompleted);
            }
            this.InvokeAsync("Login", new object[] {
                        Login1}, this.LoginOperationCompleted, userState);
        }
        
        private void OnLoginOperationCompleted(object arg) {
            if ((this.loginHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.loginHandler(this, new LoginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("LoginPTCResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public LoginPTCResponse LoginPTC([System.Xml.Serialization.XmlElementAttribute("LoginPTC", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] LoginPTC LoginPTC1) {
            object[] results = this.Invoke("LoginPTC", new object[] {
                        LoginPTC1});
            return ((LoginPTCResponse)(results[0]));
        }
        
        /// <remarks/>
        public void LoginPTCAsync(LoginPTC LoginPTC1) {
            this.LoginPTCAsync(LoginPTC1, null);
        }
        
        /// <remarks/>
        public void LoginPTCAsync(LoginPTC LoginPTC1, object userState) {
            if ((this.LoginPTCOperationCompleted == null)) {
                this.LoginPTCOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginPTCOperationCompleted);
            }
            this.InvokeAsync("LoginPTC", new object[] {
                        LoginPTC1}, this.LoginPTCOperationCompleted, userState);
        }
        
        private void OnLoginPTCOperationCompleted(object arg) {
            if ((this.loginPTCHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.loginPTCHandler(this, new LoginPTCCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("LoginSSOResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public LoginSSOResponse LoginSSO([System.Xml.Serialization.XmlElementAttribute("LoginSSO", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] LoginSSO LoginSSO1) {
            object[] results = this.Invoke("LoginSSO", new object[] {
                        LoginSSO1});
            return ((LoginSSOResponse)(results[0]));
        }
        
        /// <remarks/>
        public void LoginSSOAsync(LoginSSO LoginSSO1) {
            this.LoginSSOAsync(LoginSSO1, null);
        }
        
        /// <remarks/>
        public void LoginSSOAsync(LoginSSO LoginSSO1, object userState) {
            if ((this.LoginSSOOperationCompleted == null)) {
                this.LoginSSOOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginSSOOperationCompleted);
            }
            this.InvokeAsync("LoginSSO", new object[] {
                        LoginSSO1}, this.LoginSSOOperationCompleted, userState);
        }
        
        private void OnLoginSSOOperationCompleted(object arg) {
            if ((this.loginSSOHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.loginSSOHandler(this, new LoginSSOCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("PingResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public PingResponse Ping([System.Xml.Serialization.XmlElementAttribute("Ping", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] Ping Ping1) {
            object[] results = this.Invoke("Ping", new object[] {
                        Ping1});
            return ((PingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void PingAsync(Ping Ping1) {
            this.PingAsync(Ping1, null);
        }
        
        /// <remarks/>
        public void PingAsync(Ping Ping1, object userState) {
            if ((this.PingOperationCompleted == null)) {
                this.PingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPingOperationCompleted);
            }
            this.InvokeAsync("Ping", new object[] {
                        Ping1}, this.PingOperationCompleted, userState);
        }
        
        private void OnPingOperationCompleted(object arg) {
            if ((this.pingHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.pingHandler(this, new PingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SendInvitationResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public SendInvitationResponse SendInvitation([System.Xml.Serialization.XmlElementAttribute("SendInvitation", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] SendInvitation SendInvitation1) {
            object[] results = this.Invoke("SendInvitation", new object[] {
                        SendInvitation1});
            return ((SendInvitationResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SendInvitationAsync(SendInvitation SendInvitation1) {
            this.SendInvitationAsync(SendInvitation1, null);
        }
        
        /// <remarks/>
        public void SendInvitationAsync(SendInvitation SendInvitation1, object userState) {
            if ((this.SendInvitationOperationCompleted == null)) {
                this.SendInvitationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendInvitationOperationCompleted);
            }
            this.InvokeAsync("SendInvitation", new object[] {
                        SendInvitation1}, this.SendInvitationOperationCompleted, userState);
        }
        
        private void OnSendInvitationOperationCompleted(object arg) {
            if ((this.sendInvitationHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendInvitationHandler(this, new SendInvitationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SendLogsReportResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public SendLogsReportResponse SendLogsReport([System.Xml.Serialization.XmlElementAttribute("SendLogsReport", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] SendLogsReport SendLogsReport1) {
            object[] results = this.Invoke("SendLogsReport", new object[] {
                        SendLogsReport1});
            return ((SendLogsReportResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SendLogsReportAsync(SendLogsReport SendLogsReport1) {
            this.SendLogsReportAsync(SendLogsReport1, null);
        }
        
        /// <remarks/>
        public void SendLogsReportAsync(SendLogsReport SendLogsReport1, object userState) {
            if ((this.SendLogsReportOperationCompleted == null)) {
                this.SendLogsReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendLogsReportOperationCompleted);
            }
            this.InvokeAsync("SendLogsReport", new object[] {
                        SendLogsReport1}, this.SendLogsReportOperationCompleted, userState);
        }
        
        private void OnSendLogsReportOperationCompleted(object arg) {
            if ((this.sendLogsReportHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendLogsReportHandler(this, new SendLogsReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("getBvGroupsResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public getBvGroupsResponse getBvGroups([System.Xml.Serialization.XmlElementAttribute("getBvGroups", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] getBvGroups getBvGroups1) {
            object[] results = this.Invoke("getBvGroups", new object[] {
                        getBvGroups1});
            return ((getBvGroupsResponse)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void ChangePasswordCompletedEventHandler(object sender, ChangePasswordCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void CheckRegulationsCompletedEventHandler(object sender, CheckRegulationsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void FindTextCompletedEventHandler(object sender, FindTextCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void FindUsersCompletedEventHandler(object sender, FindUsersCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void ForceLoginCompletedEventHandler(object sender, ForceLoginCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void ForceLoginPTCCompletedEventHandler(object sender, ForceLoginPTCCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void ForceLoginSSOCompletedEventHandler(object sender, ForceLoginSSOCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetAccountDetailsCompletedEventHandler(object sender, GetAccountDetailsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetAccountGroupsCompletedEventHandler(object sender, GetAccountGroupsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetAccountSubusersCompletedEventHandler(object sender, GetAccountSubusersCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetChildCompletedEventHandler(object sender, GetChildCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetComputerNameCompletedEventHandler(object sender, GetComputerNameCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetDatabaseBackupDetailsByIDCompletedEventHandler(object sender, GetDatabaseBackupDetailsByIDCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetDatabaseBackupDetailsByNamesCompletedEventHandler(object sender, GetDatabaseBackupDetailsByNamesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetDatabaseBackupDetailsListCompletedEventHandler(object sender, GetDatabaseBackupDetailsListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetDatabaseBackupFileCompletedEventHandler(object sender, GetDatabaseBackupFileCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetDatabaseBackupIdByNamesCompletedEventHandler(object sender, GetDatabaseBackupIdByNamesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetDescendantSyncRootsCompletedEventHandler(object sender, GetDescendantSyncRootsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetDirChildIdsCompletedEventHandler(object sender, GetDirChildIdsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetDirChildrenCompletedEventHandler(object sender, GetDirChildrenCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetDirLastChildRemovalDateCompletedEventHandler(object sender, GetDirLastChildRemovalDateCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetFileCompletedEventHandler(object sender, GetFileCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetFilePermissionsCompletedEventHandler(object sender, GetFilePermissionsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetFileRemotePathCompletedEventHandler(object sender, GetFileRemotePathCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetFileSharingInfoCompletedEventHandler(object sender, GetFileSharingInfoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetFileVersionsCompletedEventHandler(object sender, GetFileVersionsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetFilesRevisionDifferencesCompletedEventHandler(object sender, GetFilesRevisionDifferencesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetNewestLangVersionCompletedEventHandler(object sender, GetNewestLangVersionCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetRecentlyModifiedDirChildrenCompletedEventHandler(object sender, GetRecentlyModifiedDirChildrenCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetRemoteCommandsCompletedEventHandler(object sender, GetRemoteCommandsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetRemoteFileDetailCompletedEventHandler(object sender, GetRemoteFileDetailCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetRidCompletedEventHandler(object sender, GetRidCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetRootDirCompletedEventHandler(object sender, GetRootDirCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetRootSharedByUserByFileNameCompletedEventHandler(object sender, GetRootSharedByUserByFileNameCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetRootsSharedByUserCompletedEventHandler(object sender, GetRootsSharedByUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetRootsSharedWithUserCompletedEventHandler(object sender, GetRootsSharedWithUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetSpecialFolderCompletedEventHandler(object sender, GetSpecialFolderCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetSynchronizeRootsCompletedEventHandler(object sender, GetSynchronizeRootsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetUrlsByLangCompletedEventHandler(object sender, GetUrlsByLangCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetUrlsDictByLangCompletedEventHandler(object sender, GetUrlsDictByLangCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetUserCredentialsCompletedEventHandler(object sender, GetUserCredentialsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetUserMessageCompletedEventHandler(object sender, GetUserMessageCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetUserProfileCompletedEventHandler(object sender, GetUserProfileCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetUserSettingsCompletedEventHandler(object sender, GetUserSettingsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetUsersSharingByCompletedEventHandler(object sender, GetUsersSharingByCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetUsersSharingWithCompletedEventHandler(object sender, GetUsersSharingWithCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void GetWebLoginHashCompletedEventHandler(object sender, GetWebLoginHashCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void HasDescendantSharedToWriteCompletedEventHandler(object sender, HasDescendantSharedToWriteCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void HasSynchronizedDescendantCompletedEventHandler(object sender, HasSynchronizedDescendantCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void InitializeAuthenticationPTCCompletedEventHandler(object sender, InitializeAuthenticationPTCCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void IsCorporateAccountCompletedEventHandler(object sender, IsCorporateAccountCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void IsDatabaseFileCompletedEventHandler(object sender, IsDatabaseFileCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void IsSharedToWriteCompletedEventHandler(object sender, IsSharedToWriteCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void IsSynchronizationRootCompletedEventHandler(object sender, IsSynchronizationRootCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void IsTwoWaySyncCompletedEventHandler(object sender, IsTwoWaySyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void LogOutCompletedEventHandler(object sender, LogOutCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void LoginPTCCompletedEventHandler(object sender, LoginPTCCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void LoginSSOCompletedEventHandler(object sender, LoginSSOCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void PingCompletedEventHandler(object sender, PingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void SendInvitationCompletedEventHandler(object sender, SendInvitationCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void SendLogsReportCompletedEventHandler(object sender, SendLogsReportCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void getBvGroupsCompletedEventHandler(object sender, getBvGroupsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void getGroupsCompletedEventHandler(object sender, getGroupsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void getIbGroupsCompletedEventHandler(object sender, getIbGroupsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void getPushMessagesCompletedEventHandler(object sender, getPushMessagesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangePasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangePasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ChangePasswordResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ChangePasswordResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckRegulationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckRegulationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public CheckRegulationsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CheckRegulationsResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FindTextCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal FindTextCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public FindTextResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((FindTextResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FindUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal FindUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public FindUsersResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((FindUsersResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ForceLoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ForceLoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ForceLoginResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ForceLoginResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ForceLoginPTCCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ForceLoginPTCCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ForceLoginPTCResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ForceLoginPTCResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ForceLoginSSOCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ForceLoginSSOCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ForceLoginSSOResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ForceLoginSSOResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAccountDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAccountDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetAccountDetailsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetAccountDetailsResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAccountGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAccountGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetAccountGroupsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetAccountGroupsResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAccountSubusersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAccountSubusersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetAccountSubusersResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetAccountSubusersResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetChildCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetChildCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetChildResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetChildResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetComputerNameCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetComputerNameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetComputerNameResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetComputerNameResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDatabaseBackupDetailsByIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDatabaseBackupDetailsByIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetDatabaseBackupDetailsByIDResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetDatabaseBackupDetailsByIDResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDatabaseBackupDetailsByNamesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDatabaseBackupDetailsByNamesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetDatabaseBackupDetailsByNamesResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetDatabaseBackupDetailsByNamesResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDatabaseBackupDetailsListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDatabaseBackupDetailsListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetDatabaseBackupDetailsListResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetDatabaseBackupDetailsListResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDatabaseBackupFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDatabaseBackupFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetDatabaseBackupFileResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetDatabaseBackupFileResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDatabaseBackupIdByNamesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDatabaseBackupIdByNamesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetDatabaseBackupIdByNamesResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetDatabaseBackupIdByNamesResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDescendantSyncRootsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDescendantSyncRootsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetDescendantSyncRootsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetDescendantSyncRootsResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDirChildIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDirChildIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetDirChildIdsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetDirChildIdsResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDirChildrenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDirChildrenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetDirChildrenResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetDirChildrenResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDirLastChildRemovalDateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDirLastChildRemovalDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetDirLastChildRemovalDateResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetDirLastChildRemovalDateResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetFileResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetFileResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetFilePermissionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetFilePermissionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetFilePermissionsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetFilePermissionsResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetFileRemotePathCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetFileRemotePathCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetFileRemotePathResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetFileRemotePathResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetFileSharingInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetFileSharingInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetFileSharingInfoResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetFileSharingInfoResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetFileVersionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetFileVersionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetFileVersionsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetFileVersionsResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetFilesRevisionDifferencesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetFilesRevisionDifferencesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetFilesRevisionDifferencesResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetFilesRevisionDifferencesResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetNewestLangVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetNewestLangVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetNewestLangVersionResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetNewestLangVersionResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetRecentlyModifiedDirChildrenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetRecentlyModifiedDirChildrenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetRecentlyModifiedDirChildrenResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetRecentlyModifiedDirChildrenResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InitializeAuthenticationPTCCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InitializeAuthenticationPTCCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public InitializeAuthenticationPTCResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((InitializeAuthenticationPTCResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class IsCorporateAccountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal IsCorporateAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public IsCorporateAccountResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((IsCorporateAccountResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class IsDatabaseFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal IsDatabaseFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public IsDatabaseFileResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((IsDatabaseFileResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class IsSharedToWriteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal IsSharedToWriteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public IsSharedToWriteResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((IsSharedToWriteResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class IsSynchronizationRootCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal IsSynchronizationRootCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public IsSynchronizationRootResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((IsSynchronizationRootResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class IsTwoWaySyncCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal IsTwoWaySyncCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public IsTwoWaySyncResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((IsTwoWaySyncResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public LoginResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LoginResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LoginPTCCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LoginPTCCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public LoginPTCResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LoginPTCResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getBvGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getBvGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public getBvGroupsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getBvGroupsResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public getGroupsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getGroupsResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getIbGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getIbGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public getIbGroupsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getIbGroupsResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getPushMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getPushMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public getPushMessagesResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getPushMessagesResponse)(this.results[0]));
            }
        }
    }
    
}

#pragma warning restore 1591
