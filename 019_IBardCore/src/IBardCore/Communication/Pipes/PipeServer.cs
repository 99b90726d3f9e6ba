using System;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using Language;
using Utils;

namespace IBardCore.Communication.Pipes
{
    /// <summary>
    /// Class communicating with named pipe clients.
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public sealed class PipeServer : IDisposable
    {   
        /// <summary>
        /// Limit of pipe instances (PIPE_UNLIMITED_INSTANCES).
        /// </summary>
        private const uint MaxPipeInstances = 255;

        private readonly PipeInstance[] instances;

        private readonly string pipeName;

        private readonly object lockObj = new object();

        private bool wasStarted = false;
        
        private readonly ManualResetEvent serverStopped;

        private ThreadSafeEventWrapper<ClientConnectedEventArgs> ClientConnectedThreadSafe = new ThreadSafeEventWrapper<ClientConnectedEventArgs>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PipeServer"/> class.
        /// </summary>
        /// <param name="pipeName">Name of the pipe.</param>
        /// <param name="instancesCount">The instances count.</param>
        /// <exception cref="System.ArgumentException">Name of pipe was null or empty.;pipeName</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Pipe instances must be in range: (0 - 255);instancesCount</exception>
        /// <exception cref="ArgumentException"><paramref name="pipeName"/> is null or empty.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="instancesCount"/> must be in range (0 - 255).</exception>
        public PipeServer(string pipeName, uint instancesCount) {
            if (String.IsNullOrEmpty(pipeName))
                throw new ArgumentException(Resource.PS_PipeServerName);
            // Zero and 255 are both rejected, so 1 to 254 instances are allowed.
            if (instancesCount <= 0 || instancesCount >= MaxPipeInstances)
                throw new ArgumentOutOfRangeException(string.Format(StringLookup.GetString(627457208), MaxPipeInstances));

            this.pipeName = pipeName;
            this.instances = new PipeInstance[instancesCount];
            serverStopped = new ManualResetEvent(false);
        }

        /// <summary>
        /// Gets the number of pipe instances.
        /// </summary>
        /// <returns>
        /// Number of instances count.
        /// </returns>
        private uint InstancesCount() {
            return (uint)this.instances.Length;
        }

        /// <summary>
        /// Initializes the pipe instances
        /// </summary>
        private void InitInstances() {
            // The prefix from the string table is prepended to form the full pipe path, and every
            // instance shares this name.
            string pipeName = StringLookup.GetString(627457115) + this.pipeName;

            // create single pipe instances objects
            for (uint i = 0; i < InstancesCount(); ++i) {
                // Each instance gets a 64 KiB buffer. All instances share the one stop event, so
                // Stop signals every thread at once.
                instances[i] = new PipeInstance(name: pipeName, bufferSize: 65536, pipeInstancesCount: InstancesCount(), serverStopped: serverStopped);
                // The lock on the array serialises connect callbacks coming from different
                // instance threads.
                instances[i].ClientConnected += new EventHandler<ClientConnectedEventArgs>((o, e) => { lock (instances) { OnNewClientConnected(e); } });
                instances[i].Start();
            }
        }

        /// <summary>
        /// Starts this named pipe server.
        /// </summary>
        public void Start() {
            lock (lockObj) {
                if (wasStarted)
                    throw new InvalidOperationException(Resource.PS_PipeServerStarted);

                // The stop event is reset so a server that was stopped can be started again.
                serverStopped.Reset();
                InitInstances();
                this.wasStarted = true;
            }
        }

        /// <summary>
        /// Stops this named pipe server.
        /// </summary>
        public void Stop() {
            lock (lockObj) {
                if (!wasStarted)
                    throw new InvalidOperationException(Resource.PS_PipeServerStopped);

                // The stop is signalled before disposing so instance threads leave their wait
                // loops.
                serverStopped.Set();
                this.wasStarted = false;

                // delete pipe instances objects
                for (uint i = 0; i < InstancesCount(); ++i) {
                    instances[i].Dispose();
                    // Slots are nulled so a later Dispose skips already disposed instances.
                    instances[i] = null;
                }
            }
        }
        
        /// <summary>
        /// Occurs when new client opens pipe instance.
        /// </summary>
        public event EventHandler<ClientConnectedEventArgs> ClientConnected {
            add {
                this.ClientConnectedThreadSafe.AddHandler(value);
            }
            remove {
                this.ClientConnectedThreadSafe.RemoveHandler(value);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:NewClientConnected" /> event.
        /// </summary>
        /// <param name="e">The <see cref="Communication.Pipes.ClientConnectedEventArgs"/> instance containing the event data.</param>
        void OnNewClientConnected(ClientConnectedEventArgs e) {
            this.ClientConnectedThreadSafe.Raise(this, e);
        }

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and optionaly managed resources.
        /// </summary>
        public void Dispose() {
            lock (lockObj) {
                for (uint i = 0; i < InstancesCount(); ++i) {
                    if (instances[i] != null)
                        instances[i].Dispose();
                }
            }
        }

        #endregion
    }
}
