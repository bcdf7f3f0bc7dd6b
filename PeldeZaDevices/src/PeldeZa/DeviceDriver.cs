/*
 * Abstract contract for one device type's driver. It identifies the device and its configuration
 * size, builds a DeviceModel from raw bytes or a stream, and produces view models. InitDriver
 * yields a driver for a given DeviceVersion.
 */
using System.Collections.Generic;
using System.IO;
using PeldeZa.Devices;
using Es.Devices.Common.Network;

namespace PeldeZa
{
  public abstract class DeviceDriver
  {
    public abstract DevicesHelper.DeviceId DeviceType { get; }
    public abstract List<NetworkDeviceType> DeviceTypeId { get; }
    public abstract string DeviceTypeName { get; }
    public abstract string DeviceName { get; } 
    public abstract string ModificationDefault { get; }
    public abstract int ConfigurationLength { get; }

    public abstract DeviceDriver InitDriver(DeviceVersion version);

    public abstract DeviceModel GetDeviceModel(byte[] bytes);
    public abstract DeviceModel GetDeviceModel(MemoryStream stream);
    public abstract DeviceViewModel GetDefaultDeviceViewModel();
    public abstract DeviceViewModel GetDeviceViewModel(DeviceModel model);
    /// <summary>
    /// This overload takes an existing view model alongside the model.
    /// </summary>
    public abstract DeviceViewModel GetDeviceViewModel(DeviceViewModel viewModel, DeviceModel model);
  }
}
