using System;

namespace selriFen.WPF_Model.Services
{
    /// <summary>
    /// Told that the computer's devices changed (a drive came or went).
    /// </summary>
    public interface IDeviceChangeReciver
    {
        void DeviceChanged();
    }

    /// <summary>
    /// The model's receiver of device changes (the main window passes them on).
    /// </summary>
    public interface IDeviceChangeReciverService : IDeviceChangeReciver
    {
    }

    /// <summary>
    /// Raises DeviceConfigurationChanged after a device change.
    /// </summary>
    public interface IDeviceChangeNotificationService : IServiceBase
    {
        event EventHandler<EventArgs> DeviceConfigurationChanged;
    }
}
