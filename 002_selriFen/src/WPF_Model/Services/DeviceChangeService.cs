/*
 * Turns a device-change call into an event. The same instance serves as a receiver, whose
 * DeviceChanged raises DeviceConfigurationChanged, and as a notification source. Its subscribers
 * are kept in a thread-safe wrapper and receive EventArgs.Empty with this service as the sender.
 */
using System;
using IBardClient.WPF_Model;
using Utils;

namespace selriFen.WPF_Model.Services
{
    class DeviceChangeService : ServiceBase, IDeviceChangeReciverService, IDeviceChangeNotificationService
    {
        private readonly ThreadSafeEventWrapper<EventArgs> _deviceConfigurationChanged = new ThreadSafeEventWrapper<EventArgs>();
        public void DeviceChanged()
        {
            OnDeviceConfigurationChanged();
        }
         private void OnDeviceConfigurationChanged()
        {
            _deviceConfigurationChanged.Raise(this, EventArgs.Empty);
        }


        public event EventHandler<EventArgs> DeviceConfigurationChanged
        {
            add
            {
                _deviceConfigurationChanged.AddHandler(value);
            }
            remove
            {
                _deviceConfigurationChanged.RemoveHandler(value);
            }
        }
    }
}
