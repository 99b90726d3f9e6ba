/*
 * Serves shell clients over a named pipe: each connected pipe instance's messages are read for a
 * one-byte request kind and routed to a handler factory chosen by the client's header SID. Any
 * replies are written back on the same source. A process-wide named manual-reset event is signaled
 * once the pipe server is started and reset when it stops. ResetPipeReadinessManifester must run
 * before Start or Stop, since both use the static event it creates.
 */
using System;
using System.IO;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using Utils;
using System.Text;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;

namespace IBardCore.Communication.Shell
{
	public class ShellInformationProvider
	{
		public ShellInformationProvider( Func<string, RequestHandlerFactory> facadeResolver )
		{
			pipe = new PipeServer( PipeHeaders.CONSTANT__PipeName, 10u );
			this.facadeResolver = facadeResolver;
		}

		readonly object syncRoot = new object();

		/// <summary>
		/// Code page 0 asks for the platform's default encoding; it is shared statically and
		/// exposed through StringsEncoding.
		/// </summary>
		private static Encoding _encoding = Encoding.GetEncoding( 0 );

		public static Encoding StringsEncoding { get { return _encoding; } }

		public static void ResetPipeReadinessManifester( )
		{
			// The access rule grants the World SID full control, so processes under any account
			// can open and wait on the readiness event.
			EventWaitHandleSecurity eventWaitHandleSecurity = new EventWaitHandleSecurity( );

			SecurityIdentifier worldSid = new SecurityIdentifier( WellKnownSidType.WorldSid, null );
			EventWaitHandleAccessRule eventWaitHandleAccessRule = new EventWaitHandleAccessRule( worldSid, EventWaitHandleRights.FullControl, AccessControlType.Allow );
			eventWaitHandleSecurity.AddAccessRule( eventWaitHandleAccessRule );

			bool t;
			// If the named event already exists, the existing one is opened, which may still be
			// signaled, so the following Reset forces the not-ready state.
			_pipeReadinessManifester = new EventWaitHandle( false, EventResetMode.ManualReset, PipeHeaders.ManifestNamedEvent, out t, eventWaitHandleSecurity );
			_pipeReadinessManifester.Reset( );
		}

		private static EventWaitHandle _pipeReadinessManifester;



		private readonly Func<string, RequestHandlerFactory> facadeResolver;

		readonly PipeServer pipe;

		private readonly ThreadSafeEventWrapper<RequestProcessingFailedEventArgs> _requestProcessingFailedEvent = new ThreadSafeEventWrapper<RequestProcessingFailedEventArgs>( );

		public event EventHandler<RequestProcessingFailedEventArgs> RequestProcessingFailed
		{
			add
			{
				_requestProcessingFailedEvent.AddHandler( value );
			}
			remove
			{
				_requestProcessingFailedEvent.RemoveHandler( value );
			}
		}


		protected virtual void OnRequestProcessingFailed( RequestProcessingFailedEventArgs e )
		{
			_requestProcessingFailedEvent.Raise( this, e );
		}

		private byte ReadRequestType( PipeRequestContext br )
		{
			byte requestType = br.GetKind( );
			return requestType;
		}

		private void InstanceMessageReceived( object sender, MessageReceivedEventArgs e )
		{
			// All pipe instances share this one lock, so requests from different clients are
			// processed one at a time.
			lock ( syncRoot )
			{
				try
				{
					PipeInstance instance = (PipeInstance)sender;

					Stream receivedMessageStream = e.Message.MessageAsBinary;
					BinaryPayloadReader buffer = new BinaryPayloadReader( receivedMessageStream );

					byte requestType = this.ReadRequestType( buffer );

					// Kind 39 only stores the headers on the instance and sends nothing back;
					// later requests on that instance need them.
					if ( requestType == 39 )
					{
						instance.Headers = PipeHeaders.FromDispatcher( buffer );
						return;
					}

					// Before headers arrive, every request is dropped, except that kind 38 is
					// answered with an empty-string GetGuiSidResponse.
					if ( instance.Headers == null )
					{
						if ( requestType == 38 )
						{
							GetGuiSidResponse message = new GetGuiSidResponse( string.Empty );
							e.Source.SendMessage( new PipeMessage( message.OpenStream( ) ) );
							message.OpenStream( ).Close( );
						}

						return;
					}

					RequestHandlerFactory clientSpecificFacade = facadeResolver( instance.Headers.Sid );

					// An unknown SID gets the same treatment as missing headers, and the SID is
					// also logged.
					if ( clientSpecificFacade == null )
					{
						// Jezeli serwer nie zna danego klienta (brak rejestracji w resolverze);

						if ( requestType == 38 )
						{
							GetGuiSidResponse message = new GetGuiSidResponse( string.Empty );
							e.Source.SendMessage( new PipeMessage( message.OpenStream( ) ) );
							message.OpenStream( ).Close( );
						}

						Logger.WriteText( "ShellInformationProvider - Requested client name unknown: {0}.", instance.Headers.Sid );
						return;
					}

					PipeRequestHandlerBase requestHandler = clientSpecificFacade.CreateHandler( instance.Headers, requestType, buffer );

					PidlStreamHolder[] responseMessages = requestHandler.Invoke( );

					// A null result means no reply; otherwise each holder is sent as its own pipe
					// message, in array order.
					if ( responseMessages != null )
					{
						foreach ( PidlStreamHolder message in responseMessages )
						{
							e.Source.SendMessage( new PipeMessage( message.OpenStream( ) ) );
							message.OpenStream( ).Close( );
						}
					}
				}
				catch ( Exception ex )
				{
					// Failures are wrapped, logged and raised as RequestProcessingFailed rather
					// than rethrown, so the pipe instance keeps receiving.
					Exception backup = new Exception( Resource.SIP_RequestProcessingFailed, ex );
					Logger.WriteException( backup );
					OnRequestProcessingFailed( new RequestProcessingFailedEventArgs( backup ) );
				}
			}
		}

		private void InstanceConnected( object sender, ClientConnectedEventArgs e )
		{
			e.ConnectedClient.MessageReceived += InstanceMessageReceived;

			e.ConnectedClient.ClientDisconnected += ( s, ee ) =>
				{
					// Detaching here means a disconnected instance no longer routes messages into
					// this provider.
					ee.DisconnectedClient.MessageReceived -= InstanceMessageReceived;

					if ( ee.HasDisconnectedWithException )
					{
						Exception backup = new Exception( Resource.SIP_ClientDisconnected, ee.DisconnectionCause );
						Logger.WriteException( backup );
						throw backup;
					}
				};
		}

		public void Start( )
		{
			// Subscribing before pipe.Start means no early connection misses the message handler.
			pipe.ClientConnected += InstanceConnected;
			pipe.Start( );
			// Waiters on the named event are released only after the pipe server has started.
			_pipeReadinessManifester.Set( );
		}

		public void Stop( )
		{
			pipe.Stop( );
			_pipeReadinessManifester.Reset( );
		}
	}
}
