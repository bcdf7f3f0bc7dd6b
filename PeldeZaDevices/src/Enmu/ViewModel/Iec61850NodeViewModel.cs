namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The IEC 61850 node of the device tree: its panel shows the device's IEC 61850 server.
    /// </summary>
    public class Iec61850NodeViewModel : NodeViewModel
    {
        public Iec61850NodeViewModel(string name, DeviceViewModel parentDevice, DeviceViewModel currentDevice)
            : base(name, parentDevice, currentDevice)
        {
        }
    }
}
