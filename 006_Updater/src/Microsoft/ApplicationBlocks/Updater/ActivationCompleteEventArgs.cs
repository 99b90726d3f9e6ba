/*
 * Event data for the end of activation: the manifest goes to ManifestEventArgs, and a read-only
 * flag set at construction tells whether activation succeeded.
 */
using System.Xml.Serialization;

namespace Microsoft.ApplicationBlocks.Updater
{
    public class ActivationCompleteEventArgs : ManifestEventArgs
    {
        private readonly bool success;

        public ActivationCompleteEventArgs(Manifest manifest, bool success) : base(manifest)
        {
            this.success = success;
        }

        public bool Success
        {
            get { return success; }
        }
    }
}
