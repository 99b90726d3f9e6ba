/*
 * Exposes a set of SOAP operations on the backup service as proxy methods on a partial
 * SoapHttpClientProtocol subclass, each operation in up to three forms. A blocking method passes
 * its one request object to Invoke and casts the first element of the returned array to the
 * matching response type. An async pair passes the same one-element argument array to InvokeAsync
 * along with a SendOrPostCallback that is built once and kept in a field. When the call ends, the
 * matching private On...Completed method wraps the results, the error, the cancellation flag and
 * userState in a typed event-args object and raises that operation's completion delegate, if any
 * handler is attached.
 */
namespace IBardCore.OnlineBackup
{

	public partial class OnlineBackupBean : System.Web.Services.Protocols.SoapHttpClientProtocol
	{

		/// <summary>
		/// Starts the call without blocking. The revision array is sent as the only body argument,
		/// and userState comes back unchanged in the completion event args, so a caller can match
		/// overlapping calls to their results.
		/// </summary>
		public void GetFilesRevisionDifferencesAsync(FileRevision[] GetFilesRevisionDifferences1, object userState)
		{
			// The local is reassigned before any read, so its default value never reaches
			// InvokeAsync.
			object[] results = default;
			// The callback delegate is created on the first async call only and reused after that,
			// so later calls share one SendOrPostCallback instance.
			if ((this.GetFilesRevisionDifferencesOperationCompleted == null))
			{
				this.GetFilesRevisionDifferencesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFilesRevisionDifferencesOperationCompleted);
			}
			results = new object[] {
						GetFilesRevisionDifferences1};
			// InvokeAsync returns at once. The callback runs after the reply arrives or the
			// request fails, and it is posted through the synchronization context that was current
			// when the call started, so a UI caller receives the event on its own thread.
			this.InvokeAsync("GetFilesRevisionDifferences", results, this.GetFilesRevisionDifferencesOperationCompleted, userState);
		}

		/// <summary>
		/// Turns the library's untyped completion callback into the typed event that callers of
		/// GetFilesRevisionDifferencesAsync subscribe to.
		/// </summary>
		private void OnGetFilesRevisionDifferencesOperationCompleted(object arg)
		{
			// With no handler attached, the reply and any error it carries are dropped without
			// notice, so subscribe before starting the call.
			if ((this.filesRevisionDifferencesCompleted != null))
			{
				// The library passes the InvokeCompletedEventArgs it built for this call, so the
				// cast matches callbacks that come from InvokeAsync.
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// A failed call does not throw here. Its exception travels in Error, and Cancelled
				// and UserState are passed through unchanged with the raw Results array.
				this.filesRevisionDifferencesCompleted(this, new GetFilesRevisionDifferencesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

        /// <summary>
        /// The class member named session is serialized into the SOAP header. Bare style makes the
        /// request object itself the body element, Literal serializes it against the schema without
        /// SOAP encoding, and the empty first argument sends an empty SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetNewestLangVersionResponse", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)]
        public GetNewestLangVersionResponse GetNewestLangVersion([System.Xml.Serialization.XmlElementAttribute("GetNewestLangVersion", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)] GetNewestLangVersion GetNewestLangVersion1)
        {
            // Invoke blocks until the reply is parsed. A SOAP fault surfaces as a SoapException
            // and a transport failure as a WebException, so callers must catch these rather than
            // test the result for null.
            object[] results = this.Invoke("GetNewestLangVersion", new object[] {
                        GetNewestLangVersion1});
            // The response is the only element of the array. Because the return element is marked
            // IsNullable, a nil reply deserializes to null, so this cast can yield null.
            return ((GetNewestLangVersionResponse)(results[0]));
        }

        /// <summary>
        /// Overload without a userState. The completion args then carry null in UserState, which
        /// makes overlapping calls impossible to tell apart.
        /// </summary>
        public void GetNewestLangVersionAsync(GetNewestLangVersion GetNewestLangVersion1)
		{
			this.GetNewestLangVersionAsync(GetNewestLangVersion1, null);
		}

		/// <summary>
		/// Starts GetNewestLangVersion in the background. The outcome arrives only through the
		/// completion handler, never as a return value.
		/// </summary>
		public void GetNewestLangVersionAsync(GetNewestLangVersion GetNewestLangVersion1, object userState)
		{
			object[] results = default;
			// This check keeps a single delegate instance per operation across repeated async
			// calls.
			if ((this.GetNewestLangVersionOperationCompleted == null))
			{
				this.GetNewestLangVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNewestLangVersionOperationCompleted);
			}
			results = new object[] {
						GetNewestLangVersion1};
			// The operation name passed here must match the name of the attributed blocking
			// method, since the library uses it to look up that method's SOAP settings.
			this.InvokeAsync("GetNewestLangVersion", results, this.GetNewestLangVersionOperationCompleted, userState);
		}

		/// <summary>
		/// Runs on the captured synchronization context once the GetNewestLangVersion request has
		/// finished, failed or been cancelled.
		/// </summary>
		private void OnGetNewestLangVersionOperationCompleted(object arg)
		{
			// A missing handler means the result is discarded.
			if ((this.newestLangVersionCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// Hands the raw one-element Results array, plus the error and cancellation state,
				// to the typed args for the language-version reply.
				this.newestLangVersionCompleted(this, new GetNewestLangVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

        /// <summary>
        /// Sends the session header along with a request that is the whole body element, and
        /// expects the reply element by its own name in the same XML namespace.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetRecentlyModifiedDirChildrenResponse", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)]
        public GetRecentlyModifiedDirChildrenResponse GetRecentlyModifiedDirChildren([System.Xml.Serialization.XmlElementAttribute("GetRecentlyModifiedDirChildren", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)] GetRecentlyModifiedDirChildren GetRecentlyModifiedDirChildren1)
        {
            // The request is wrapped in a one-element array because Bare style allows exactly one
            // body part.
            object[] results = this.Invoke("GetRecentlyModifiedDirChildren", new object[] {
                        GetRecentlyModifiedDirChildren1});
            // Index 0 holds the deserialized reply, which can be null when the service returns a
            // nil element.
            return ((GetRecentlyModifiedDirChildrenResponse)(results[0]));
        }

        /// <summary>
        /// Forwards with a null userState, so handlers cannot distinguish this call from other
        /// calls made without state.
        /// </summary>
        public void GetRecentlyModifiedDirChildrenAsync(GetRecentlyModifiedDirChildren GetRecentlyModifiedDirChildren1)
		{
			this.GetRecentlyModifiedDirChildrenAsync(GetRecentlyModifiedDirChildren1, null);
		}

		/// <summary>
		/// Same request path as the blocking method, but the result is delivered later through the
		/// completion event.
		/// </summary>
		public void GetRecentlyModifiedDirChildrenAsync(GetRecentlyModifiedDirChildren GetRecentlyModifiedDirChildren1, object userState)
		{
			object[] results = default;
			// The cached callback is created lazily here on the first async use of this operation.
			if ((this.GetRecentlyModifiedDirChildrenOperationCompleted == null))
			{
				this.GetRecentlyModifiedDirChildrenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRecentlyModifiedDirChildrenOperationCompleted);
			}
			results = new object[] {
						GetRecentlyModifiedDirChildren1};
			// The method name string ties this asynchronous call to the SOAP attributes on
			// GetRecentlyModifiedDirChildren.
			this.InvokeAsync("GetRecentlyModifiedDirChildren", results, this.GetRecentlyModifiedDirChildrenOperationCompleted, userState);
		}

		/// <summary>
		/// Converts the generic completion into a GetRecentlyModifiedDirChildrenCompletedEventArgs
		/// for subscribers.
		/// </summary>
		private void OnGetRecentlyModifiedDirChildrenOperationCompleted(object arg)
		{
			// If no handler is attached, both the reply and any exception it carries are lost.
			if ((this.recentlyModifiedDirChildrenCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// The error is passed along in the args rather than rethrown, so handlers must
				// check it before using the result.
				this.recentlyModifiedDirChildrenCompleted(this, new GetRecentlyModifiedDirChildrenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// Unlike the operations above, these XmlElement attributes leave out IsNullable, so a null
		/// request is omitted from the body instead of being sent as a nil element.
		/// </summary>
		[System.Web.Services.Protocols.SoapHeaderAttribute("session")]
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[return: System.Xml.Serialization.XmlElementAttribute("GetRemoteCommandsResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
		public GetRemoteCommandsResponse GetRemoteCommands([System.Xml.Serialization.XmlElementAttribute("GetRemoteCommands", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")] GetRemoteCommands GetRemoteCommands1)
		{
			// Blocks the calling thread for the whole round trip, and a server fault is raised as
			// a SoapException.
			object[] results = this.Invoke("GetRemoteCommands", new object[] {
						GetRemoteCommands1});
			// The single reply element is cast to GetRemoteCommandsResponse.
			return ((GetRemoteCommandsResponse)(results[0]));
		}

		/// <summary>
		/// A null userState is used when the caller supplies none.
		/// </summary>
		public void GetRemoteCommandsAsync(GetRemoteCommands GetRemoteCommands1)
		{
			this.GetRemoteCommandsAsync(GetRemoteCommands1, null);
		}

		/// <summary>
		/// Queues the GetRemoteCommands request and returns at once, with the outcome reported
		/// through the completion delegate.
		/// </summary>
		public void GetRemoteCommandsAsync(GetRemoteCommands GetRemoteCommands1, object userState)
		{
			object[] results = default;
			// The callback is built only on the first call and then reused.
			if ((this.GetRemoteCommandsOperationCompleted == null))
			{
				this.GetRemoteCommandsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRemoteCommandsOperationCompleted);
			}
			results = new object[] {
						GetRemoteCommands1};
			// The name given to InvokeAsync has to match the blocking method so that the same
			// header and body settings apply.
			this.InvokeAsync("GetRemoteCommands", results, this.GetRemoteCommandsOperationCompleted, userState);
		}

		/// <summary>
		/// Receives the finished GetRemoteCommands call on the captured context.
		/// </summary>
		private void OnGetRemoteCommandsOperationCompleted(object arg)
		{
			// Completion is silent when nothing is subscribed.
			if ((this.remoteCommandsCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// Cancellation and failure reach the handler as flags and an Error value in the
				// args, not as exceptions.
				this.remoteCommandsCompleted(this, new GetRemoteCommandsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// Sends the session header, and like GetRemoteCommands it has no nullable elements, so a
		/// null argument produces an empty body.
		/// </summary>
		[System.Web.Services.Protocols.SoapHeaderAttribute("session")]
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[return: System.Xml.Serialization.XmlElementAttribute("GetRemoteFileDetailResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
		public GetRemoteFileDetailResponse GetRemoteFileDetail([System.Xml.Serialization.XmlElementAttribute("GetRemoteFileDetail", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")] GetRemoteFileDetail GetRemoteFileDetail1)
		{
			// The request object is the whole SOAP body because of the Bare parameter style.
			object[] results = this.Invoke("GetRemoteFileDetail", new object[] {
						GetRemoteFileDetail1});
			// The reply is the first and only entry in the results array.
			return ((GetRemoteFileDetailResponse)(results[0]));
		}

		/// <summary>
		/// Shorthand that passes no user state.
		/// </summary>
		public void GetRemoteFileDetailAsync(GetRemoteFileDetail GetRemoteFileDetail1)
		{
			this.GetRemoteFileDetailAsync(GetRemoteFileDetail1, null);
		}

		/// <summary>
		/// Non-blocking version of GetRemoteFileDetail, with results delivered through the
		/// file-detail completion delegate.
		/// </summary>
		public void GetRemoteFileDetailAsync(GetRemoteFileDetail GetRemoteFileDetail1, object userState)
		{
			object[] results = default;
			// The delegate is created once and reused by later calls.
			if ((this.GetRemoteFileDetailOperationCompleted == null))
			{
				this.GetRemoteFileDetailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRemoteFileDetailOperationCompleted);
			}
			results = new object[] {
						GetRemoteFileDetail1};
			// Starts the request, and the callback is posted when the reply or failure arrives.
			this.InvokeAsync("GetRemoteFileDetail", results, this.GetRemoteFileDetailOperationCompleted, userState);
		}

		/// <summary>
		/// Maps the library's completion to the typed args used for file detail.
		/// </summary>
		private void OnGetRemoteFileDetailOperationCompleted(object arg)
		{
			// Nothing is raised without a handler, so errors from this call go unseen.
			if ((this.remoteFileDetailCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// The raw results, error, cancellation flag and caller state are passed through
				// unchanged.
				this.remoteFileDetailCompleted(this, new GetRemoteFileDetailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// GetRid carries no SoapHeader attribute, so the session member is not written into this
		/// request's header.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[return: System.Xml.Serialization.XmlElementAttribute("GetRidResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
		public GetRidResponse GetRid([System.Xml.Serialization.XmlElementAttribute("GetRid", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")] GetRid GetRid1)
		{
			// Same synchronous round trip as the other operations, without the session header.
			object[] results = this.Invoke("GetRid", new object[] {
						GetRid1});
			// Casts the single returned element to GetRidResponse.
			return ((GetRidResponse)(results[0]));
		}

		/// <summary>
		/// Starts GetRid with a null userState.
		/// </summary>
		public void GetRidAsync(GetRid GetRid1)
		{
			this.GetRidAsync(GetRid1, null);
		}

		/// <summary>
		/// Asynchronous form of GetRid, also sent without the session header because it shares the
		/// blocking method's settings.
		/// </summary>
		public void GetRidAsync(GetRid GetRid1, object userState)
		{
			object[] results = default;
			// The callback delegate is built lazily and reused by later calls.
			if ((this.GetRidOperationCompleted == null))
			{
				this.GetRidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRidOperationCompleted);
			}
			results = new object[] {
						GetRid1};
			// The operation name selects GetRid's SOAP settings for this request.
			this.InvokeAsync("GetRid", results, this.GetRidOperationCompleted, userState);
		}

		/// <summary>
		/// Forwards the finished GetRid call to its typed event.
		/// </summary>
		private void OnGetRidOperationCompleted(object arg)
		{
			// Without a subscriber, the outcome is ignored.
			if ((this.ridCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// Wraps the results, error, cancellation flag and state in
				// GetRidCompletedEventArgs.
				this.ridCompleted(this, new GetRidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// Nullable request and reply elements let this operation send or receive a nil element, so
		/// a null request is still transmitted.
		/// </summary>
		[System.Web.Services.Protocols.SoapHeaderAttribute("session")]
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[return: System.Xml.Serialization.XmlElementAttribute("GetRootDirResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
		public GetRootDirResponse GetRootDir([System.Xml.Serialization.XmlElementAttribute("GetRootDir", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetRootDir GetRootDir1)
		{
			// Blocks until the root-directory reply is parsed, or throws on a fault.
			object[] results = this.Invoke("GetRootDir", new object[] {
						GetRootDir1});
			// This can return null when the service answers with a nil element.
			return ((GetRootDirResponse)(results[0]));
		}

		/// <summary>
		/// Passes null as userState.
		/// </summary>
		public void GetRootDirAsync(GetRootDir GetRootDir1)
		{
			this.GetRootDirAsync(GetRootDir1, null);
		}

		/// <summary>
		/// Non-blocking GetRootDir, which reports its outcome only through the rootDirCompleted
		/// delegate.
		/// </summary>
		public void GetRootDirAsync(GetRootDir GetRootDir1, object userState)
		{
			object[] results = default;
			// The callback is created on the first asynchronous GetRootDir call only.
			if ((this.GetRootDirOperationCompleted == null))
			{
				this.GetRootDirOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRootDirOperationCompleted);
			}
			results = new object[] {
						GetRootDir1};
			// Posts the request, and the completion callback follows when it finishes.
			this.InvokeAsync("GetRootDir", results, this.GetRootDirOperationCompleted, userState);
		}

		/// <summary>
		/// Receives the completed GetRootDir call and raises the typed event.
		/// </summary>
		private void OnGetRootDirOperationCompleted(object arg)
		{
			// Skipped entirely when no handler is attached.
			if ((this.rootDirCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// Builds GetRootDirCompletedEventArgs from the generic args without inspecting the
				// results.
				this.rootDirCompleted(this, new GetRootDirCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// Uses the session header and nullable elements, following the same pattern as GetRootDir.
		/// </summary>
		[System.Web.Services.Protocols.SoapHeaderAttribute("session")]
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[return: System.Xml.Serialization.XmlElementAttribute("GetRootSharedByUserByFileNameResponse", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)]
		public GetRootSharedByUserByFileNameResponse GetRootSharedByUserByFileName([System.Xml.Serialization.XmlElementAttribute("GetRootSharedByUserByFileName", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable=true)] GetRootSharedByUserByFileName GetRootSharedByUserByFileName1)
		{
			// One request object, one reply element, and a blocking round trip.
			object[] results = this.Invoke("GetRootSharedByUserByFileName", new object[] {
						GetRootSharedByUserByFileName1});
			// The reply may be null for a nil response element.
			return ((GetRootSharedByUserByFileNameResponse)(results[0]));
		}

		/// <summary>
		/// Convenience form with no caller state.
		/// </summary>
		public void GetRootSharedByUserByFileNameAsync(GetRootSharedByUserByFileName GetRootSharedByUserByFileName1)
		{
			this.GetRootSharedByUserByFileNameAsync(GetRootSharedByUserByFileName1, null);
		}

		/// <summary>
		/// Asynchronous lookup whose result is delivered through
		/// rootSharedByUserByFileNameCompleted.
		/// </summary>
		public void GetRootSharedByUserByFileNameAsync(GetRootSharedByUserByFileName GetRootSharedByUserByFileName1, object userState)
		{
			object[] results = default;
			// The delegate is created lazily so it can be reused.
			if ((this.GetRootSharedByUserByFileNameOperationCompleted == null))
			{
				this.GetRootSharedByUserByFileNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRootSharedByUserByFileNameOperationCompleted);
			}
			results = new object[] {
						GetRootSharedByUserByFileName1};
			// Starts the call, and completion is posted back to the starting context.
			this.InvokeAsync("GetRootSharedByUserByFileName", results, this.GetRootSharedByUserByFileNameOperationCompleted, userState);
		}

		/// <summary>
		/// Turns the generic completion into the typed args for this lookup.
		/// </summary>
		private void OnGetRootSharedByUserByFileNameOperationCompleted(object arg)
		{
			// Completion goes unreported when nothing is subscribed.
			if ((this.rootSharedByUserByFileNameCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// The error and cancellation state reach the handler inside the args.
				this.rootSharedByUserByFileNameCompleted(this, new GetRootSharedByUserByFileNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

        /// <summary>
        /// Another session-bound operation with nullable elements and Bare, Literal body
        /// serialization.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetRootsSharedByUserResponse", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)]
        public GetRootsSharedByUserResponse GetRootsSharedByUser([System.Xml.Serialization.XmlElementAttribute("GetRootsSharedByUser", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)] GetRootsSharedByUser GetRootsSharedByUser1)
        {
            // Blocks for the request and reply, and faults arrive as SoapException.
            object[] results = this.Invoke("GetRootsSharedByUser", new object[] {
                        GetRootsSharedByUser1});
            // Returns index 0 cast to the response type, which may be null.
            return ((GetRootsSharedByUserResponse)(results[0]));
        }

        /// <summary>
        /// Sends with no userState.
        /// </summary>
        public void GetRootsSharedByUserAsync(GetRootsSharedByUser GetRootsSharedByUser1)
		{
			this.GetRootsSharedByUserAsync(GetRootsSharedByUser1, null);
		}

		/// <summary>
		/// Starts GetRootsSharedByUser without waiting for the reply.
		/// </summary>
		public void GetRootsSharedByUserAsync(GetRootsSharedByUser GetRootsSharedByUser1, object userState)
		{
			object[] results = default;
			// The cached callback is built on the first use only.
			if ((this.GetRootsSharedByUserOperationCompleted == null))
			{
				this.GetRootsSharedByUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRootsSharedByUserOperationCompleted);
			}
			results = new object[] {
						GetRootsSharedByUser1};
			// The operation name links this call to the attributed blocking method.
			this.InvokeAsync("GetRootsSharedByUser", results, this.GetRootsSharedByUserOperationCompleted, userState);
		}

		/// <summary>
		/// Callback for GetRootsSharedByUser completion.
		/// </summary>
		private void OnGetRootsSharedByUserOperationCompleted(object arg)
		{
			// Skips raising the event when no handler is attached.
			if ((this.rootsSharedByUserCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// Passes the results, error, cancellation flag and state through to the typed
				// args.
				this.rootsSharedByUserCompleted(this, new GetRootsSharedByUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

        /// <summary>
        /// The attributes are listed in a different order than in the methods above, which has no
        /// effect because attribute order does not matter.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetRootsSharedWithUserResponse", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)]
        public GetRootsSharedWithUserResponse GetRootsSharedWithUser([System.Xml.Serialization.XmlElementAttribute("GetRootsSharedWithUser", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)] GetRootsSharedWithUser GetRootsSharedWithUser1)
        {
            // Synchronous call for the roots shared with the user, with the session header
            // attached.
            object[] results = this.Invoke("GetRootsSharedWithUser", new object[] {
                        GetRootsSharedWithUser1});
            // The first element is the reply and can be null when it comes back as a nil element.
            return ((GetRootsSharedWithUserResponse)(results[0]));
        }

        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void GetRootsSharedWithUserAsync(GetRootsSharedWithUser GetRootsSharedWithUser1)
		{
			this.GetRootsSharedWithUserAsync(GetRootsSharedWithUser1, null);
		}

		/// <summary>
		/// Non-blocking form, with its result delivered through rootsSharedWithUserCompleted.
		/// </summary>
		public void GetRootsSharedWithUserAsync(GetRootsSharedWithUser GetRootsSharedWithUser1, object userState)
		{
			object[] results = default;
			// The delegate is created once for this operation.
			if ((this.GetRootsSharedWithUserOperationCompleted == null))
			{
				this.GetRootsSharedWithUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRootsSharedWithUserOperationCompleted);
			}
			results = new object[] {
						GetRootsSharedWithUser1};
			// Posts the request, and the reply is handled by the callback.
			this.InvokeAsync("GetRootsSharedWithUser", results, this.GetRootsSharedWithUserOperationCompleted, userState);
		}

		/// <summary>
		/// Raises the typed completion for GetRootsSharedWithUser.
		/// </summary>
		private void OnGetRootsSharedWithUserOperationCompleted(object arg)
		{
			// Nothing happens without a subscriber.
			if ((this.rootsSharedWithUserCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// Any error travels in the args rather than being thrown.
				this.rootsSharedWithUserCompleted(this, new GetRootsSharedWithUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

        /// <summary>
        /// Session-bound call whose request element is the whole SOAP body.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSpecialFolderResponse", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)]
        public GetSpecialFolderResponse GetSpecialFolder([System.Xml.Serialization.XmlElementAttribute("GetSpecialFolder", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)] GetSpecialFolder GetSpecialFolder1)
        {
            // Blocks until the special-folder reply is parsed.
            object[] results = this.Invoke("GetSpecialFolder", new object[] {
                        GetSpecialFolder1});
            // Casts the single reply, which may be null.
            return ((GetSpecialFolderResponse)(results[0]));
        }

        /// <summary>
        /// Passes no caller state.
        /// </summary>
        public void GetSpecialFolderAsync(GetSpecialFolder GetSpecialFolder1)
		{
			this.GetSpecialFolderAsync(GetSpecialFolder1, null);
		}

		/// <summary>
		/// Asynchronous special-folder request, reported through specialFolderCompleted.
		/// </summary>
		public void GetSpecialFolderAsync(GetSpecialFolder GetSpecialFolder1, object userState)
		{
			object[] results = default;
			// The callback is built lazily and reused.
			if ((this.GetSpecialFolderOperationCompleted == null))
			{
				this.GetSpecialFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSpecialFolderOperationCompleted);
			}
			results = new object[] {
						GetSpecialFolder1};
			// The name given here selects GetSpecialFolder's SOAP settings.
			this.InvokeAsync("GetSpecialFolder", results, this.GetSpecialFolderOperationCompleted, userState);
		}

		/// <summary>
		/// Forwards the finished special-folder call to subscribers.
		/// </summary>
		private void OnGetSpecialFolderOperationCompleted(object arg)
		{
			// The result is dropped if no handler is attached.
			if ((this.specialFolderCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// Wraps the generic completion data in GetSpecialFolderCompletedEventArgs.
				this.specialFolderCompleted(this, new GetSpecialFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

        /// <summary>
        /// Session-bound operation for the synchronize roots, using the same Bare, Literal
        /// serialization.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("session")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSynchronizeRootsResponse", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)]
        public GetSynchronizeRootsResponse GetSynchronizeRoots([System.Xml.Serialization.XmlElementAttribute("GetSynchronizeRoots", Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/", IsNullable = true)] GetSynchronizeRoots GetSynchronizeRoots1)
        {
            // Blocking round trip, and faults surface as exceptions.
            object[] results = this.Invoke("GetSynchronizeRoots", new object[] {
                        GetSynchronizeRoots1});
            // Returns the only reply element, which can be null.
            return ((GetSynchronizeRootsResponse)(results[0]));
        }

        /// <summary>
        /// Overload that uses a null userState.
        /// </summary>
        public void GetSynchronizeRootsAsync(GetSynchronizeRoots GetSynchronizeRoots1)
		{
			this.GetSynchronizeRootsAsync(GetSynchronizeRoots1, null);
		}

		/// <summary>
		/// Starts GetSynchronizeRoots without blocking, reporting through
		/// synchronizeRootsCompleted.
		/// </summary>
		public void GetSynchronizeRootsAsync(GetSynchronizeRoots GetSynchronizeRoots1, object userState)
		{
			object[] results = default;
			// The delegate is created on the first call only.
			if ((this.GetSynchronizeRootsOperationCompleted == null))
			{
				this.GetSynchronizeRootsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSynchronizeRootsOperationCompleted);
			}
			results = new object[] {
						GetSynchronizeRoots1};
			// Sends the request, and the completion callback is posted when it ends.
			this.InvokeAsync("GetSynchronizeRoots", results, this.GetSynchronizeRootsOperationCompleted, userState);
		}

		/// <summary>
		/// Final completion bridge, raising the typed event for GetSynchronizeRoots.
		/// </summary>
		private void OnGetSynchronizeRootsOperationCompleted(object arg)
		{
			// Without a subscriber, the reply and any error are lost.
			if ((this.synchronizeRootsCompleted != null))
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// The results, error, cancellation flag and state pass unchanged into the typed
				// args.
				this.synchronizeRootsCompleted(this, new GetSynchronizeRootsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
	}
}
