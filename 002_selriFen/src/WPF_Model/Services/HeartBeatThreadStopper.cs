/*
 * Holds a single settable Stop flag and has no other state or behaviour.
 */
namespace selriFen.WPF_Model.Services
{
    internal class HeartBeatThreadStopper
    {
        public bool Stop { get; set; }
    }
}
