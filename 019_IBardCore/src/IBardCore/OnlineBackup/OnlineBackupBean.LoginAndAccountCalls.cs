/*
 * Exposes login, user search, account, computer name and database-backup lookups of a SOAP service
 * as methods on a SoapHttpClientProtocol client, most with a blocking form and an event-based
 * asynchronous form. A blocking call places its one request object as the bare SOAP body, sends it
 * through Invoke and casts the first returned object to the matching response type. An
 * asynchronous call caches a SendOrPostCallback on first use and starts InvokeAsync. When the base
 * class posts completion, the matching On...Completed method wraps results, error, cancellation
 * flag and user state into a typed event-args object and passes it to that operation's handler
 * field, if one is set. The three ForceLogin variants read the response's session header into the
 * session member, and the other calls send that member's current value as a request header.
 */
#pragma warning disable 1591

namespace IBardCore.OnlineBackup {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;


    public partial class OnlineBackupBean : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public void FindUsersAsync(FindUsers FindUsers1, object userState) {
            // The callback is created once and kept in the field, so later calls reuse the same
            // delegate instead of allocating a new one each time; it always points at
            // OnFindUsersOperationCompleted.
            if ((this.FindUsersOperationCompleted == null)) {
                this.FindUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindUsersOperationCompleted);
            }
            // InvokeAsync returns at once while the base class runs the request in the background.
            // It later calls the stored callback through the synchronization context current when
            // this method was called. userState rides along unchanged so a handler can tell
            // overlapping calls apart.
            this.InvokeAsync("FindUsers", new object[] {
                        FindUsers1}, this.FindUsersOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per finished FindUsers request, whether it succeeded, failed or was cancelled.
        /// arg is the InvokeCompletedEventArgs the base class built, and its four parts are copied
        /// into the operation-specific args type.
        /// </summary>
        private void OnFindUsersOperationCompleted(object arg) {
            // If findUsersCompleted holds no handler when the request finishes, the result and any
            // error are dropped with no exception and no trace, so a handler must be attached
            // before completion for the caller to learn the outcome.
            if ((this.findUsersCompleted != null)) {
                // The cast relies on the base class always passing InvokeCompletedEventArgs to the
                // SendOrPostCallback given to InvokeAsync; any other argument would throw
                // InvalidCastException here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender passed to the handler is this client instance, and invokeArgs.Results
                // is handed on as the raw object array; turning it into a typed result is left to
                // FindUsersCompletedEventArgs.
                this.findUsersCompleted(this, new FindUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [return: System.Xml.Serialization.XmlElementAttribute("ForceLoginResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public ForceLoginResponse ForceLogin([System.Xml.Serialization.XmlElementAttribute("ForceLogin", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] ForceLogin ForceLogin1) {
            // Invoke blocks until the reply is parsed. Because the parameter style is bare, the
            // single ForceLogin object becomes the SOAP body element itself rather than being
            // wrapped in an operation element. A server fault is raised here as an exception
            // instead of being returned. The Out header direction makes the base class copy the
            // reply's session header into the session member after a successful call.
            object[] results = this.Invoke("ForceLogin", new object[] {
                        ForceLogin1});
            // results has one entry per return value, so the deserialized response sits at index
            // 0. Because the return element is nullable, a nil response element arrives as null
            // rather than as an empty object.
            return ((ForceLoginResponse)(results[0]));
        }

        /// <remarks/>
        public void ForceLoginAsync(ForceLogin ForceLogin1) {
            // Passing a null user state means the completion args carry a null UserState, so a
            // handler cannot tell two such calls apart by that value.
            this.ForceLoginAsync(ForceLogin1, null);
        }
        
        /// <remarks/>
        public void ForceLoginAsync(ForceLogin ForceLogin1, object userState) {
            // Same lazy caching as the other operations; the delegate field is shared by every
            // ForceLogin asynchronous call made on this instance.
            if ((this.ForceLoginOperationCompleted == null)) {
                this.ForceLoginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnForceLoginOperationCompleted);
            }
            // As with the blocking form, the session header in the reply is what later account and
            // backup calls depend on, since they send the session member back as a request header.
            this.InvokeAsync("ForceLogin", new object[] {
                        ForceLogin1}, this.ForceLoginOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion path for ForceLogin; it does nothing unless forceLoginCompleted holds a
        /// handler, so a failed login started this way goes unnoticed without one.
        /// </summary>
        private void OnForceLoginOperationCompleted(object arg) {
            if ((this.forceLoginCompleted != null)) {
                // Cancelled in these args is true when the call was stopped through the base
                // class's cancellation for this userState; Error then typically holds no server
                // fault.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler receives a ForceLoginCompletedEventArgs built from the same four
                // values for every outcome, so it should inspect Error and Cancelled before using
                // the results.
                this.forceLoginCompleted(this, new ForceLoginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [return: System.Xml.Serialization.XmlElementAttribute("ForceLoginPTCResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
        public ForceLoginPTCResponse ForceLoginPTC([System.Xml.Serialization.XmlElementAttribute("ForceLoginPTC", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")] ForceLoginPTC ForceLoginPTC1) {
            // Unlike ForceLogin, neither the request nor the response element is marked nullable.
            // The serializer therefore omits a null request element instead of writing an xsi:nil
            // element, and the server sees an empty body.
            object[] results = this.Invoke("ForceLoginPTC", new object[] {
                        ForceLoginPTC1});
            // The cast target is ForceLoginPTCResponse, which must match the type the serializer
            // mapped for the return element, or the cast throws.
            return ((ForceLoginPTCResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ForceLoginPTCAsync(ForceLoginPTC ForceLoginPTC1) {
            // Convenience overload that forwards with a null user state; completion still goes
            // through OnForceLoginPTCOperationCompleted.
            this.ForceLoginPTCAsync(ForceLoginPTC1, null);
        }
        
        /// <remarks/>
        public void ForceLoginPTCAsync(ForceLoginPTC ForceLoginPTC1, object userState) {
            // The cached delegate is specific to this operation; each operation keeps its own
            // field, so completions never go to another operation's handler.
            if ((this.ForceLoginPTCOperationCompleted == null)) {
                this.ForceLoginPTCOperationCompleted = new System.Threading.SendOrPostCallback(this.OnForceLoginPTCOperationCompleted);
            }
            // The operation name string must match the name of the blocking method, because the
            // base class finds the SOAP mapping for the request by that name.
            this.InvokeAsync("ForceLoginPTC", new object[] {
                        ForceLoginPTC1}, this.ForceLoginPTCOperationCompleted, userState);
        }
        
        private void OnForceLoginPTCOperationCompleted(object arg) {
            // The handler field checked here is forceLoginPtcCompleted, spelled differently from
            // the OperationCompleted delegate field; both must stay paired with this operation
            // when edited.
            if ((this.forceLoginPtcCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the results, error, cancellation flag and user state into
                // ForceLoginPTCCompletedEventArgs and passes it to the handler.
                this.forceLoginPtcCompleted(this, new ForceLoginPTCCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [return: System.Xml.Serialization.XmlElementAttribute("ForceLoginSSOResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
        public ForceLoginSSOResponse ForceLoginSSO([System.Xml.Serialization.XmlElementAttribute("ForceLoginSSO", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")] ForceLoginSSO ForceLoginSSO1) {
            // Single sign-on login; like the other two login calls it has an Out session header,
            // so a successful reply replaces whatever the session member held before.
            object[] results = this.Invoke("ForceLoginSSO", new object[] {
                        ForceLoginSSO1});
            // Index 0 holds the only return element; it is not marked nullable, so a missing
            // element is deserialized as null without a nil marker.
            return ((ForceLoginSSOResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ForceLoginSSOAsync(ForceLoginSSO ForceLoginSSO1) {
            // Forwards with no user state to the two-argument overload.
            this.ForceLoginSSOAsync(ForceLoginSSO1, null);
        }
        
        /// <remarks/>
        public void ForceLoginSSOAsync(ForceLoginSSO ForceLoginSSO1, object userState) {
            // Builds the ForceLoginSSO completion delegate on first asynchronous use only.
            if ((this.ForceLoginSSOOperationCompleted == null)) {
                this.ForceLoginSSOOperationCompleted = new System.Threading.SendOrPostCallback(this.OnForceLoginSSOOperationCompleted);
            }
            // Starts the call and returns at once; any fault is reported through the completion
            // args rather than thrown here.
            this.InvokeAsync("ForceLoginSSO", new object[] {
                        ForceLoginSSO1}, this.ForceLoginSSOOperationCompleted, userState);
        }
        
        private void OnForceLoginSSOOperationCompleted(object arg) {
            // No handler in forceLoginSsoCompleted means the completion, including a failed login,
            // is ignored.
            if ((this.forceLoginSsoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the outcome in ForceLoginSSOCompletedEventArgs for the handler.
                this.forceLoginSsoCompleted(this, new ForceLoginSSOCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAccountDetailsResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
        public GetAccountDetailsResponse GetAccountDetails([System.Xml.Serialization.XmlElementAttribute("GetAccountDetails", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")] GetAccountDetails GetAccountDetails1) {
            // The session header has the default In direction here, so the current value of the
            // session member is written into the request header. That value is normally the one a
            // ForceLogin variant stored, which is how this request is linked to that login.
            object[] results = this.Invoke("GetAccountDetails", new object[] {
                        GetAccountDetails1});
            // The reply's account details come back as the single element at index 0.
            return ((GetAccountDetailsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetAccountDetailsAsync(GetAccountDetails GetAccountDetails1) {
            // Starts the account-details call with a null user state.
            this.GetAccountDetailsAsync(GetAccountDetails1, null);
        }
        
        /// <remarks/>
        public void GetAccountDetailsAsync(GetAccountDetails GetAccountDetails1, object userState) {
            // Delegate created once and reused for every later GetAccountDetails asynchronous
            // call.
            if ((this.GetAccountDetailsOperationCompleted == null)) {
                this.GetAccountDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccountDetailsOperationCompleted);
            }
            // The session header value is read when the base class builds the request, so changing
            // the session member while calls are pending can affect which session they send.
            this.InvokeAsync("GetAccountDetails", new object[] {
                        GetAccountDetails1}, this.GetAccountDetailsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for GetAccountDetails; the args are passed on only when
        /// getAccountDetailsCompleted holds a handler.
        /// </summary>
        private void OnGetAccountDetailsOperationCompleted(object arg) {
            if ((this.getAccountDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the raw result array, error, cancellation flag and user state into
                // GetAccountDetailsCompletedEventArgs.
                this.getAccountDetailsCompleted(this, new GetAccountDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAccountGroupsResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetAccountGroupsResponse GetAccountGroups([System.Xml.Serialization.XmlElementAttribute("GetAccountGroups", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetAccountGroups GetAccountGroups1) {
            // Both request and response elements are nullable, so a null request is sent as an
            // explicit nil element and a nil reply returns null.
            object[] results = this.Invoke("GetAccountGroups", new object[] {
                        GetAccountGroups1});
            // Returns the group listing response taken from the first and only result slot.
            return ((GetAccountGroupsResponse)(results[0]));
        }

        /// <remarks/>
        public void GetAccountGroupsAsync(GetAccountGroups GetAccountGroups1) {
            // Null user state overload for the group listing call.
            this.GetAccountGroupsAsync(GetAccountGroups1, null);
        }
        
        /// <remarks/>
        public void GetAccountGroupsAsync(GetAccountGroups GetAccountGroups1, object userState) {
            // Lazily stores the group listing completion delegate.
            if ((this.GetAccountGroupsOperationCompleted == null)) {
                this.GetAccountGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccountGroupsOperationCompleted);
            }
            // The session member is sent as an In header on this call as well.
            this.InvokeAsync("GetAccountGroups", new object[] {
                        GetAccountGroups1}, this.GetAccountGroupsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Dispatches the group listing completion to getAccountGroupsCompleted when set.
        /// </summary>
        private void OnGetAccountGroupsOperationCompleted(object arg) {
            if ((this.getAccountGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Result, error, cancellation and user state go into
                // GetAccountGroupsCompletedEventArgs unchanged.
                this.getAccountGroupsCompleted(this, new GetAccountGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAccountSubusersResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetAccountSubusersResponse GetAccountSubusers([System.Xml.Serialization.XmlElementAttribute("GetAccountSubusers", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetAccountSubusers GetAccountSubusers1) {
            // Sub-user listing call: nullable request and reply elements, session sent as a
            // request header.
            object[] results = this.Invoke("GetAccountSubusers", new object[] {
                        GetAccountSubusers1});
            // The deserialized reply is at index 0 and may be null if the server sent a nil
            // element.
            return ((GetAccountSubusersResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetAccountSubusersAsync(GetAccountSubusers GetAccountSubusers1) {
            // Forwards to the two-argument overload with no user state.
            this.GetAccountSubusersAsync(GetAccountSubusers1, null);
        }
        
        /// <remarks/>
        public void GetAccountSubusersAsync(GetAccountSubusers GetAccountSubusers1, object userState) {
            // Builds the sub-user completion delegate on the first asynchronous call.
            if ((this.GetAccountSubusersOperationCompleted == null)) {
                this.GetAccountSubusersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccountSubusersOperationCompleted);
            }
            // Begins the sub-user request without blocking; completion arrives through the cached
            // delegate.
            this.InvokeAsync("GetAccountSubusers", new object[] {
                        GetAccountSubusers1}, this.GetAccountSubusersOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the sub-user result only when getAccountSubusersCompleted is set.
        /// </summary>
        private void OnGetAccountSubusersOperationCompleted(object arg) {
            if ((this.getAccountSubusersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the four completion values in GetAccountSubusersCompletedEventArgs.
                this.getAccountSubusersCompleted(this, new GetAccountSubusersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetChildResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetChildResponse GetChild([System.Xml.Serialization.XmlElementAttribute("GetChild", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetChild GetChild1) {
            // GetChild is marked nullable on both sides and sends the session header like the
            // other account calls.
            object[] results = this.Invoke("GetChild", new object[] {
                        GetChild1});
            // Returns the first result slot cast to GetChildResponse.
            return ((GetChildResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetChildAsync(GetChild GetChild1) {
            // Forwards with a null user state.
            this.GetChildAsync(GetChild1, null);
        }
        
        /// <remarks/>
        public void GetChildAsync(GetChild GetChild1, object userState) {
            // Single cached delegate for GetChild completions on this instance.
            if ((this.GetChildOperationCompleted == null)) {
                this.GetChildOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetChildOperationCompleted);
            }
            // The request object is the only body element, as with every bare operation.
            this.InvokeAsync("GetChild", new object[] {
                        GetChild1}, this.GetChildOperationCompleted, userState);
        }
        
        /// <summary>
        /// GetChild completion is dropped when getChildCompleted is unset.
        /// </summary>
        private void OnGetChildOperationCompleted(object arg) {
            if ((this.getChildCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds GetChildCompletedEventArgs from the completion values.
                this.getChildCompleted(this, new GetChildCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetComputerNameResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
        public GetComputerNameResponse GetComputerName([System.Xml.Serialization.XmlElementAttribute("GetComputerName", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")] GetComputerName GetComputerName1) {
            // Neither element is nullable for GetComputerName, so a null request is omitted from
            // the body rather than sent as nil.
            object[] results = this.Invoke("GetComputerName", new object[] {
                        GetComputerName1});
            // The reply element is read from index 0.
            return ((GetComputerNameResponse)(results[0]));
        }

        /// <remarks/>
        public void GetComputerNameAsync(GetComputerName GetComputerName1) {
            // Null user state overload.
            this.GetComputerNameAsync(GetComputerName1, null);
        }
        
        /// <remarks/>
        public void GetComputerNameAsync(GetComputerName GetComputerName1, object userState) {
            // Lazily creates the computer-name completion delegate.
            if ((this.GetComputerNameOperationCompleted == null)) {
                this.GetComputerNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetComputerNameOperationCompleted);
            }
            // Sends the session member as a header, as the In direction requires.
            this.InvokeAsync("GetComputerName", new object[] {
                        GetComputerName1}, this.GetComputerNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards completion to getComputerNameCompleted only when it is set.
        /// </summary>
        private void OnGetComputerNameOperationCompleted(object arg) {
            if ((this.getComputerNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the completion values into GetComputerNameCompletedEventArgs.
                this.getComputerNameCompleted(this, new GetComputerNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDatabaseBackupDetailsByIDResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetDatabaseBackupDetailsByIDResponse GetDatabaseBackupDetailsByID([System.Xml.Serialization.XmlElementAttribute("GetDatabaseBackupDetailsByID", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetDatabaseBackupDetailsByID GetDatabaseBackupDetailsByID1) {
            // Looks up database backup details by an identifier carried in the request object;
            // both elements are nullable.
            object[] results = this.Invoke("GetDatabaseBackupDetailsByID", new object[] {
                        GetDatabaseBackupDetailsByID1});
            // The reply, or null for a nil element, is taken from slot 0.
            return ((GetDatabaseBackupDetailsByIDResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetDatabaseBackupDetailsByIDAsync(GetDatabaseBackupDetailsByID GetDatabaseBackupDetailsByID1) {
            // Starts the by-identifier lookup with no user state.
            this.GetDatabaseBackupDetailsByIDAsync(GetDatabaseBackupDetailsByID1, null);
        }
        
        /// <remarks/>
        public void GetDatabaseBackupDetailsByIDAsync(GetDatabaseBackupDetailsByID GetDatabaseBackupDetailsByID1, object userState) {
            // Delegate cached once per instance for this operation.
            if ((this.GetDatabaseBackupDetailsByIDOperationCompleted == null)) {
                this.GetDatabaseBackupDetailsByIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDatabaseBackupDetailsByIDOperationCompleted);
            }
            // The session header is attached to this request too.
            this.InvokeAsync("GetDatabaseBackupDetailsByID", new object[] {
                        GetDatabaseBackupDetailsByID1}, this.GetDatabaseBackupDetailsByIDOperationCompleted, userState);
        }
        
        /// <summary>
        /// Handler field getDatabaseBackupDetailsByIdCompleted uses Id casing, unlike the ID casing
        /// in the method and args names.
        /// </summary>
        private void OnGetDatabaseBackupDetailsByIDOperationCompleted(object arg) {
            if ((this.getDatabaseBackupDetailsByIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion values in GetDatabaseBackupDetailsByIDCompletedEventArgs.
                this.getDatabaseBackupDetailsByIdCompleted(this, new GetDatabaseBackupDetailsByIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDatabaseBackupDetailsByNamesResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetDatabaseBackupDetailsByNamesResponse GetDatabaseBackupDetailsByNames([System.Xml.Serialization.XmlElementAttribute("GetDatabaseBackupDetailsByNames", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetDatabaseBackupDetailsByNames GetDatabaseBackupDetailsByNames1) {
            // By-names variant of the backup detail lookup; nullable request and reply, session
            // sent as a header.
            object[] results = this.Invoke("GetDatabaseBackupDetailsByNames", new object[] {
                        GetDatabaseBackupDetailsByNames1});
            // Casts the first result to the by-names response type.
            return ((GetDatabaseBackupDetailsByNamesResponse)(results[0]));
        }

        /// <remarks/>
        public void GetDatabaseBackupDetailsByNamesAsync(GetDatabaseBackupDetailsByNames GetDatabaseBackupDetailsByNames1) {
            // Forwards with a null user state.
            this.GetDatabaseBackupDetailsByNamesAsync(GetDatabaseBackupDetailsByNames1, null);
        }
        
        /// <remarks/>
        public void GetDatabaseBackupDetailsByNamesAsync(GetDatabaseBackupDetailsByNames GetDatabaseBackupDetailsByNames1, object userState) {
            // First asynchronous use creates and stores the completion delegate.
            if ((this.GetDatabaseBackupDetailsByNamesOperationCompleted == null)) {
                this.GetDatabaseBackupDetailsByNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDatabaseBackupDetailsByNamesOperationCompleted);
            }
            // Returns without waiting; the cached callback fires on completion.
            this.InvokeAsync("GetDatabaseBackupDetailsByNames", new object[] {
                        GetDatabaseBackupDetailsByNames1}, this.GetDatabaseBackupDetailsByNamesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Does nothing unless getDatabaseBackupDetailsByNamesCompleted is set.
        /// </summary>
        private void OnGetDatabaseBackupDetailsByNamesOperationCompleted(object arg) {
            if ((this.getDatabaseBackupDetailsByNamesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the by-names completion args from the four values.
                this.getDatabaseBackupDetailsByNamesCompleted(this, new GetDatabaseBackupDetailsByNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDatabaseBackupDetailsListResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
        public GetDatabaseBackupDetailsListResponse GetDatabaseBackupDetailsList([System.Xml.Serialization.XmlElementAttribute("GetDatabaseBackupDetailsList", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetDatabaseBackupDetailsList GetDatabaseBackupDetailsList1) {
            // List form of the backup detail lookup, with the same nullable elements and In
            // session header as the other two.
            object[] results = this.Invoke("GetDatabaseBackupDetailsList", new object[] {
                        GetDatabaseBackupDetailsList1});
            // Returns the list response from slot 0, or null for a nil reply.
            return ((GetDatabaseBackupDetailsListResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetDatabaseBackupDetailsListAsync(GetDatabaseBackupDetailsList GetDatabaseBackupDetailsList1) {
            // Null user state overload for the list call.
            this.GetDatabaseBackupDetailsListAsync(GetDatabaseBackupDetailsList1, null);
        }
        
        /// <remarks/>
        public void GetDatabaseBackupDetailsListAsync(GetDatabaseBackupDetailsList GetDatabaseBackupDetailsList1, object userState) {
            // The last cached delegate in this set, created the same lazy way as the others.
            if ((this.GetDatabaseBackupDetailsListOperationCompleted == null)) {
                this.GetDatabaseBackupDetailsListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDatabaseBackupDetailsListOperationCompleted);
            }
            // Starts the list request asynchronously, carrying userState through to the completion
            // args.
            this.InvokeAsync("GetDatabaseBackupDetailsList", new object[] {
                        GetDatabaseBackupDetailsList1}, this.GetDatabaseBackupDetailsListOperationCompleted, userState);
        }
        
        /// <summary>
        /// The list completion goes to getDatabaseBackupDetailsListCompleted only if a handler is
        /// stored.
        /// </summary>
        private void OnGetDatabaseBackupDetailsListOperationCompleted(object arg) {
            if ((this.getDatabaseBackupDetailsListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the results, error, cancellation flag and user state in
                // GetDatabaseBackupDetailsListCompletedEventArgs.
                this.getDatabaseBackupDetailsListCompleted(this, new GetDatabaseBackupDetailsListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
