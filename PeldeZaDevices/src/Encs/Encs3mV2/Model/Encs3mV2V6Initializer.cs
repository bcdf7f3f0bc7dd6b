using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V6Initializer : Encs3mV2V5Initializer
    {
        public enum Encs3mV2V6SubType : int
        {
            V6 = 6,
            Last = V6,
        }

        /// <summary>
        /// The version reports 6 as both the third and fourth parts, matching Encs3mV2V6SubType.V6.
        /// </summary>
        public override void InitInfo()
        {
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(3, 10, 6, 6), new DeviceDate(DateTime.Now));
            _model.deviceInformation = new DeviceInformation(new DeviceVersion(3, 10, 6, 6));
        }
    }
}
