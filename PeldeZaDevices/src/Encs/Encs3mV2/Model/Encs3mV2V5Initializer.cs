using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V5Initializer : Encs3mV2V4Initializer
    {
        public enum Encs3mV2V5SubType : int
        {
            V5 = 5,
            Last = V5,
        }

        /// <summary>
        /// The version reports 5 as both the third and fourth parts, matching Encs3mV2V5SubType.V5.
        /// </summary>
        public override void InitInfo()
        {
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(3, 10, 5, 5), new DeviceDate(DateTime.Now));
            _model.deviceInformation = new DeviceInformation(new DeviceVersion(3, 10, 5, 5));
        }
    }
}
