using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using Utils;
using Microsoft.Win32.SafeHandles;

namespace IBardCore.Communication.Pipes
{
    /// <summary>
    /// Represents instance of pipe which is running in synchronous thread.
    /// </summary>
    public class PipeInstance : IDisposable
    {
        /// <summary>
        /// Start of the context-menu handshake message, "ICR_HS:version:sid".
        /// </summary>
        public const string ICR_HS = "ICR_HS";

        /// <summary>
        /// Pipe open mode: duplex access.
        /// </summary>
        private const uint PipeAccessDuplex = 0x00000003;

        /// <summary>
        /// Pipe open mode: overlapped IO.
        /// </summary>
        private const uint FileFlagOverlapped = 0x40000000;

        /// <summary>
        /// Pipe mode: byte stream.
        /// </summary>
        private const uint PipeTypeByte = 0x00000000;

        /// <summary>
        /// Win32 error: the I/O operation has been aborted.
        /// </summary>
        private const int ErrorOperationAborted = 995;

        /// <summary>
        /// Cancels IO issued by the calling thread on the handle.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CancelIo(SafeFileHandle hFile);

        /// <summary>
        /// Structure of NativeOverlapped with NO memory allocation (used only to initialize).
        /// </summary>
        private NativeOverlapped _disconnectStructure;

        /// <summary>
        /// Pointer to NativeOverlapped memory region.
        /// </summary>
        private IntPtr _disconnectStructurePtr;

        /// <summary>
        /// Named pipe handle.
        /// </summary>
        private SafeFileHandle _pipeHandle;

        private object _lock = new object();

        /// <summary>
        /// Logged user context used when writing exceptions to the log.
        /// </summary>
        private readonly ILoggedUserContext _loggedUser;

        /// <summary>
        /// If pipe instance is currently in pending IO;
        /// </summary>
        private bool _pendingIO = false;

        /// <summary>
        /// Signaled when NativeOverlapped pending thread finishes execution.
        /// </summary>
        private ManualResetEvent _disconnectEvent;

        /// <summary>
        /// Signaled when message sending is allowed.
        /// </summary>
        private ManualResetEvent _bufferCanSend;

        /// <summary>
        /// Current state of pipe.
        /// </summary>
        private PipeState _state = PipeState.Disconnected;

        /// <summary>
        /// Signaled when pipe server is in process of stopping.
        /// </summary>
        private ManualResetEvent _serverStopped = null;

        /// <summary>
        /// Name of pipe.
        /// </summary>
        private string _pipeName = "";

        /// <summary>
        /// Maximum allowed pipe instances.
        /// </summary>
        private uint _pipeInstancesCount = 0;

        /// <summary>
        /// Pipe buffer size.
        /// </summary>
        private uint _bufferSize = 0;

        /// <summary>
        /// Instance sending thread buffer.
        /// </summary>
        private OutgoingBuffer _sendBuffer;

        /// <summary>
        /// Instance receiving thread buffer.
        /// </summary>
        private IncomingBuffer _receiveBuffer;

        /// <summary>
        /// Client disconnected event delegate.
        /// </summary>
        private EventHandler<ClientDisconnectedEventArgs> _omClientDisconnected;

        /// <summary>
        /// Client connected event delegate.
        /// </summary>
        private EventHandler<ClientConnectedEventArgs> _omClientConnected;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PipeInstance"/> class.
        /// </summary>
        /// <param name="name">Name of the pipe.</param>
        /// <param name="bufferSize">The pipe buffer size.</param>
        /// <param name="pipeInstancesCount">Pipes instances count.</param>
        /// <param name="serverStopped">Determines if server was stopped, if yes - begins instance stopping.</param>
        public PipeInstance(string name, uint bufferSize, uint pipeInstancesCount, ManualResetEvent serverStopped) {
            // bufferSize sets both the native in/out pipe buffers and each ReadFile request size.
            _pipeName = name;
            _bufferSize = bufferSize;
            _pipeInstancesCount = pipeInstancesCount;
            _serverStopped = serverStopped;

            _bufferSize = bufferSize;

            _state = PipeState.Disconnected;
            SetReceivingBuffer(new IncomingBuffer(_bufferSize, this));
            SetSendingBuffer(new OutgoingBuffer(_bufferSize));
            _bufferCanSend = new ManualResetEvent(true);
        }

        #endregion

        /// <summary>
        /// Returns if instance is connected.
        /// </summary>
        /// <returns></returns>
        private bool IsConnected() {
            if (_pipeHandle != null)
                if (!_pipeHandle.IsInvalid)
                    return !_pipeHandle.IsClosed;

            return false;
        }

        /// <summary>
        /// Determines if instance is in pending IO (IO initiated but its not finished).
        /// </summary>
        public bool PendingIO {
            get { return _pendingIO; }
            set { _pendingIO = value; }
        }

        /// <summary>
        /// Gets or sets client headers - unused yet.
        /// </summary>
        /// <value>
        /// The client headers.
        /// </value>
        public PipeHeaders Headers {
            get { return _headers; }
            set { _headers = value; }
        }
        private PipeHeaders _headers;

        /// <summary>
        /// Gets the disconnect event.
        /// </summary>
        /// <returns></returns>
        private ManualResetEvent GetDisconnectEvent() {
            return _disconnectEvent;
        }

        /// <summary>
        /// Sets the disconnect event.
        /// </summary>
        /// <param name="disconnectEvent">The disconnect event.</param>
        private void SetDisconnectEvent(ManualResetEvent disconnectEvent) {
            _disconnectEvent = disconnectEvent;
            // The native OVERLAPPED holds a raw event handle. The struct is copied into unmanaged
            // memory so its address stays fixed while the kernel uses it.
            _disconnectStructure.EventHandle = _disconnectEvent.SafeWaitHandle.DangerousGetHandle();
            Marshal.StructureToPtr(_disconnectStructure, _disconnectStructurePtr, false);
        }

        /// <summary>
        /// Gets the instance sending buffer.
        /// </summary>
        /// <returns></returns>
        private OutgoingBuffer GetSendingBuffer() {
            return this._sendBuffer;
        }

        /// <summary>
        /// Sets the instance sending buffer.
        /// </summary>
        /// <param name="sendBuffer">The send buffer.</param>
        private void SetSendingBuffer(OutgoingBuffer sendBuffer) {
            this._sendBuffer = sendBuffer;
        }
        
        /// <summary>
        /// Gets the instance receiving buffer.
        /// </summary>
        /// <returns></returns>
        private IncomingBuffer GetReceivingBuffer() {
            return _receiveBuffer;
        }

        /// <summary>
        /// Sets the instance receiving buffer.
        /// </summary>
        /// <param name="receiveBuffer">The receive buffer.</param>
        private void SetReceivingBuffer(IncomingBuffer receiveBuffer) {
            if (_receiveBuffer != null) {
                _receiveBuffer.MessageReceived -= null;
            }
            this._receiveBuffer = receiveBuffer;
            _receiveBuffer.MessageReceived += null;
        }

        /// <summary>
        /// Initializes the disconnect structures.
        /// </summary>
        private void InitDisconnectStructs() {
            _disconnectStructure = new NativeOverlapped();
            _disconnectStructure.InternalLow = IntPtr.Zero;
            _disconnectStructure.InternalHigh = IntPtr.Zero;
            _disconnectStructure.OffsetHigh = 0;
            _disconnectStructure.OffsetLow = 0;
            _disconnectStructurePtr = Marshal.AllocHGlobal(Marshal.SizeOf(_disconnectStructure));
            // The event starts signalled, so the first wait wakes straight away. For an immediate
            // connect, that wake issues the first read.
            SetDisconnectEvent(new ManualResetEvent(true));
        }

        /// <summary>
        /// Dispose all main pipe instance resources..
        /// </summary>
        private void Cleanup() {
            if (IsConnected()) {
                _pipeHandle.Close();
            }

            // Closing the handle aborts any pending IO; its completion is awaited before the
            // unmanaged overlapped block is freed.
            if (PendingIO && GetDisconnectEvent() != null) {
                GetDisconnectEvent().WaitOne();
                PendingIO = false;
            }
            Marshal.FreeHGlobal(_disconnectStructurePtr);
            _disconnectStructurePtr = IntPtr.Zero;

            if (GetDisconnectEvent() != null) {
                GetDisconnectEvent().Close();
            }
        }

        /// <summary>
        /// Waits for client to connect to pipe.
        /// If client is already connected instance returns immediately.
        /// Pipe can connect immediately 
        ///     - PIPE_CONNECTED state
        ///     or synchronous;
        ///     - PIPE_LISTENING state
        /// </summary>
        private void WaitForClientToConnect() {
            // Each connect allocates a fresh overlapped block and event. Cleanup frees the
            // previous one on disconnect, so this must follow a Cleanup and not repeat without
            // one.
            InitDisconnectStructs();
            PendingIO = false;
            this._state = PipeState.Connecting;
            bool result = NativePipeApi.ConnectNamedPipe(_pipeHandle, _disconnectStructurePtr);

            // For an overlapped handle, ConnectNamedPipe is expected to return false. The real
            // outcome is in the last error.
            if (result) {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            int lastError = Marshal.GetLastWin32Error();

            switch ((Win32ErrorCode)lastError) {
                // The client connected between CreateNamedPipe and ConnectNamedPipe. No IO is
                // pending and the state switches to Reading.
                case Win32ErrorCode.ErrorPipeConnected:
                    // immediately connected
                    OnClientConnected(new ClientConnectedEventArgs(this));
                    break;

                case Win32ErrorCode.ErrorIoPending:
                    // listening asynchronously
                    PendingIO = true;
                    break;

                default:
                    throw new Win32Exception(lastError);
            }
        }

        /// <summary>
        /// Starts the instance threade.
        /// </summary>
        public void Start() {
            Thread pipeThread = new Thread(new ThreadStart(
                delegate {
                    WaitHandle[] _threadsToWaitOn;
                    int index;
                    bool success;

                    try {
                        // create instance first
                        InitializePipe();

                        // instance created succesfully -> wait for client to connect
                        this.WaitForClientToConnect();

                        while (true) {
                            // The array is rebuilt on every pass because the disconnect event is
                            // replaced each time the pipe reconnects. Index 0 is the server stop,
                            // 1 is a queued send and 2 is completion of the overlapped connect,
                            // read or write.
                            WaitHandle[] threads = new WaitHandle[3] { _serverStopped, GetSendingBuffer().GetSignal(), GetDisconnectEvent() };
                            _threadsToWaitOn = threads;
                            // WaitAny returns the lowest signalled index, so a server stop wins
                            // over pending sends and IO completions.
                            index = WaitHandle.WaitAny(_threadsToWaitOn);
                            if (index < 0 || index >= _threadsToWaitOn.Length)
                                throw new IndexOutOfRangeException("Thread - PIPE internal error.");

                            // A queued send cannot start while a connect is pending, so the thread
                            // waits for the connect or a server stop instead.
                            if (index == 1 && PendingIO && this._state == PipeState.Connecting) {
                                index = WaitHandle.WaitAny(new WaitHandle[2] { _serverStopped, GetDisconnectEvent() }) == 0 ? 0 : 2;
                            }

                            // server was stopped
                            if (index == 0) {
                                // end thread
                                DisconnectPipe();
                                return;
                            }

                            try {
                                // GetOverlappedResult is only valid after an operation returned
                                // ERROR_IO_PENDING. Immediate completions clear PendingIO so they
                                // are not collected a second time.
                                if (PendingIO) {
                                    // A queued send cancels a pending read; a pending write is
                                    // waited on before the next message goes out.
                                    if (index == 1 && this._state == PipeState.Reading) {
                                        CancelIo(_pipeHandle);
                                    }
                                    uint bytesTransferred;
                                    success = NativePipeApi.GetOverlappedResult(_pipeHandle, _disconnectStructurePtr, out bytesTransferred, index == 1);
                                    // The operation is over, so Cleanup must not wait for it: an
                                    // operation that then fails at once never signals the event.
                                    PendingIO = false;

                                    switch (this._state) {
                                        case PipeState.Connecting:
                                            if (!success) {
                                                throw new Win32Exception(Marshal.GetLastWin32Error());
                                            } else {
                                                // client connected!
                                                OnClientConnected(new ClientConnectedEventArgs(this));
                                            }
                                            break;

                                        case PipeState.Reading:
                                            // The error code is read before anything else can
                                            // overwrite it. A broken pipe with zero bytes is
                                            // passed on to ReadFinished rather than thrown.
                                            int lastError = Marshal.GetLastWin32Error();
                                            if (!success && lastError == ErrorOperationAborted) {
                                                break;
                                            }
                                            if (!success || bytesTransferred == 0) {
                                                if (lastError != (int)Win32ErrorCode.ErrorBrokenPipe) {
                                                    throw new Win32Exception(lastError);
                                                }
                                            }

                                            GetReceivingBuffer().ReadFinished(bytesTransferred);
                                            break;

                                        case PipeState.Writing:
                                            if (!success || bytesTransferred == 0) {
                                                throw new Win32Exception(Marshal.GetLastWin32Error());
                                            } else {
                                                // Writes must complete in full. A partial transfer
                                                // is treated as an error, which leads to a
                                                // reconnect.
                                                if (bytesTransferred != GetSendingBuffer().GetMessageSize())
                                                    throw new Win32Exception("Message is not matching buffer!");
                                                PendingIO = false;
                                                GetSendingBuffer().Dequeue();
                                                if (GetSendingBuffer().IsEmpty()) {
                                                    this._state = PipeState.Reading;
                                                    // Once the queue is empty the loop waits again, so a
                                                    // read is not issued in the same pass as the last
                                                    // write.
                                                    continue;
                                                }
                                            }
                                            break;
                                    }
                                }

                                // This issues the next operation for the current state, either a
                                // read or the next queued write, on the same overlapped structure.
                                // Only one operation is ever in flight per instance.
                                if (this._state == PipeState.Reading && !GetSendingBuffer().IsEmpty()) {
                                    this._state = PipeState.Writing;
                                }
                                StartInstanceByPipeState();
                            } catch (Win32Exception ex) {
                                Logger.WriteException(_loggedUser, ex);
                                // Any Win32 failure while connected drops the client and recreates
                                // the instance, so the thread keeps serving new clients.
                                ReconnectPipe();
                            }
                        }
                    } catch (Exception ex) {
                        // synchronous error
                        Logger.WriteException(this._loggedUser, ex);
                        // An error outside the inner handler ends the thread for good. This
                        // instance then stops listening until the server restarts it.
                        OnClientDisconnected(new ClientDisconnectedEventArgs(this, ex));
                    }
                }
            ));

            pipeThread.IsBackground = true;
            pipeThread.Start();
        }

        /// <summary>
        /// Starts the instance operations depending on its state.
        /// </summary>
        private void StartInstanceByPipeState() {
            bool success = false;

            Win32ErrorCode errorNo;
            uint bytesTransferred = 0;
            switch (_state) {
                case PipeState.Reading:
                    success = NativePipeApi.ReadFile(_pipeHandle, GetReceivingBuffer().Buffer, _bufferSize, out bytesTransferred, _disconnectStructurePtr);
                    // A zero-byte successful read is treated like a failure and checked through
                    // the last error.
                    if (success && bytesTransferred != 0) {
                        // immediately read
                        PendingIO = false;
                        GetReceivingBuffer().ReadFinished(bytesTransferred);
                    } else {
                        errorNo = (Win32ErrorCode)Marshal.GetLastWin32Error();
                        if (!success && errorNo == Win32ErrorCode.ErrorIoPending) {
                            // async read
                            PendingIO = true;
                        } else if (!success && errorNo == Win32ErrorCode.ErrorBrokenPipe) {
                            // disconnect
                            OnClientDisconnected(new ClientDisconnectedEventArgs(this, null));
                            // On an immediate broken pipe the instance is recreated in place and
                            // no exception is thrown.
                            InitializePipe();
                            WaitForClientToConnect();
                        } else {
                            // client disconnected or another error
                            throw new Win32Exception((int)errorNo);
                        }
                    }
                    break;

                case PipeState.Writing:
                    // Only the message at the head of the queue is written. Dequeue happens only
                    // after the byte count matches its size.
                    success = NativePipeApi.WriteFile(_pipeHandle, GetSendingBuffer().bufferPointer, GetSendingBuffer().GetMessageSize(), out bytesTransferred, _disconnectStructurePtr);
                    if (success && bytesTransferred == GetSendingBuffer().GetMessageSize()) {
                        PendingIO = false;
                        GetSendingBuffer().Dequeue();
                        if (GetSendingBuffer().IsEmpty()) {
                            this._state = PipeState.Reading;
                        }
                    } else {
                        errorNo = (Win32ErrorCode)Marshal.GetLastWin32Error();
                        if (!success && errorNo == Win32ErrorCode.ErrorIoPending) {
                            // async write
                            PendingIO = true;
                        } else {
                            // client disconnected or another error
                            throw new Win32Exception((int)errorNo);
                        }
                    }
                    break;

                default:
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// Disconnects opened pipe istance.
        /// </summary>
        private void DisconnectPipe() {
            if (IsConnected()) {
                try {
                    // ObjectDisposedException is swallowed because the handle may already be
                    // closed by Cleanup.
                    if (!NativePipeApi.DisconnectNamedPipe(_pipeHandle)) {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                } catch (ObjectDisposedException) {
                }
            }

            // This always raises the disconnect, which runs Cleanup, even when the pipe was not
            // connected.
            OnClientDisconnected(new ClientDisconnectedEventArgs(this, null));
        }

        /// <summary>
        /// Reconnects opened pipe istance.
        /// </summary>
        private void ReconnectPipe() {
            this.DisconnectPipe();
            this.InitializePipe();
            this.WaitForClientToConnect();
        }

        /// <summary>
        /// Ititializes a new named pipe instance.
        /// </summary>
        private void InitializePipe() {
            var securityAttrib = SecurityDescriptorBuffer.CreateDefault();
            
            // Each instance creates its own handle under the same name. The instance limit is the
            // server's total count, and the 5000 ms default timeout applies to clients waiting on
            // the name.
            _pipeHandle = NativePipeApi.CreateNamedPipe(
                            _pipeName, PipeAccessDuplex | FileFlagOverlapped, PipeTypeByte,
                            _pipeInstancesCount, _bufferSize, _bufferSize, 5000, securityAttrib);

            if (_pipeHandle.IsInvalid) {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// Sends the message to recipient.
        /// </summary>
        /// <param name="message"></param>
        public void SendMessage(PipeMessage message) {
            // This blocks the caller while sending is not allowed. The event is created signalled
            // and is not reset in this class.
            _bufferCanSend.WaitOne();
            GetSendingBuffer().Enqueue(message);
            // The pipe thread switches to writing on its next wake once no IO is in flight.
            GetSendingBuffer().GetSignal().Set();
        }

        /// <summary>
        /// Occurs when client disconnects
        /// </summary>
        public event EventHandler<ClientDisconnectedEventArgs> ClientDisconnected {
            add {
                lock (_lock) {
                    _omClientDisconnected = (EventHandler<ClientDisconnectedEventArgs>)Delegate.Combine(_omClientDisconnected, value);
                }
            }
            remove {
                lock (_lock) {
                    _omClientDisconnected = (EventHandler<ClientDisconnectedEventArgs>)Delegate.Remove(_omClientDisconnected, value);
                }
            }
        }

        /// <summary>
        /// Called on client disconnects, raises ClientDisconnect event.
        /// </summary>
        /// <param name="e">The <see cref="Communication.Pipes.ClientDisconnectedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnClientDisconnected(ClientDisconnectedEventArgs e) {
            lock (_lock) {
                // Cleanup and the state change happen under the same lock that guards handler
                // changes. The nested lock is re-entrant on the same thread.
                this.Cleanup();

                this._state = PipeState.Disconnected;

                EventHandler<ClientDisconnectedEventArgs> handler;
                lock (_lock) {
                    handler = this._omClientDisconnected;
                }
                if (handler != null)
                    handler(this, e);
            }
        }

        /// <summary>
        /// Occurs when pipe received a message.
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived {
            add { GetReceivingBuffer().MessageReceived += value; ; }
            remove { GetReceivingBuffer().MessageReceived -= value; }
        }

        /// <summary>
        /// Occurs when client connects.
        /// </summary>
        public event EventHandler<ClientConnectedEventArgs> ClientConnected {
            add {
                lock (_lock) {
                    _omClientConnected = (EventHandler<ClientConnectedEventArgs>)Delegate.Combine(_omClientConnected, value);
                }
            }
            remove {
                lock (_lock) {
                    _omClientConnected = (EventHandler<ClientConnectedEventArgs>)Delegate.Remove(_omClientConnected, value);
                }
            }
        }

        /// <summary>
        /// Called on client connects, raises ClientConnected event.
        /// </summary>
        /// <param name="e">The <see cref="Communication.Pipes.ClientConnectedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnClientConnected(ClientConnectedEventArgs e) {
            this._state = PipeState.Reading;
            if (_omClientConnected != null)
                _omClientConnected(this, e);
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose() {
            // The default PipeState value is also treated as never started, so no disconnect is
            // attempted.
            if (this._state != PipeState.Disconnected && this._state != default(PipeState)) {
                this.DisconnectPipe();
            }
            this.GetReceivingBuffer().Dispose();
            this.GetSendingBuffer().Dispose();
        }

        #endregion
    }
}
