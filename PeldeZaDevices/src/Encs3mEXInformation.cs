/*
 * Device information for this device type, serialized as a data contract, that adds an IEC 61850
 * activation flag and a full hardware version string. Hardware version text comes from the stored
 * string, configuration length comes from the driver chosen by firmware version, and activation
 * options are decoded from bit flags into display properties.
 */
namespace PeldeZa.Devices
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Security.Cryptography;

    [DataContract]
    public class Encs3mEXInformation : DeviceInformation
    {
        [DataMember]
        public bool isActivateIec61850
        {
            get;
            set;
        }

        [DataMember]
        public string fullHardwareVersion
        {
            get;
            set;
        }

        public Encs3mEXInformation()
        {
            // Stays true until GetActivateOptions overwrites it from the activation bits.
            this.isActivateIec61850 = true;
        }

        public Encs3mEXInformation(DeviceVersion version) :
            base(version)
        {
            this.isActivateIec61850 = true;
        }

        public override string GetHwVersion()
        {
            uint value = this.deviceId;

            return string.Empty;
        }

        public override string GetHardwareVersion()
        {
            if (!string.IsNullOrEmpty(this.fullHardwareVersion))
            {
                return this.fullHardwareVersion;
            }

            return "-";
        }

        public override int GetConfigurationLength()
        {
            // The firmware field is cast to int, then to the version enum, to select the driver
            // whose configuration length is returned.
            return Devices.Encs.Encs3mEX.Model.Encs3mEXDriver.GetDriver((Encs.Encs3mEX.Model.Encs3mEXVersion)(int)this.firmwareVersion.ver_proshivka).ConfigurationLength;
        }

        public override List<DeviceProperty> GetActivateOptions()
        {
            var properties = new List<DeviceProperty>();
            // A cleared bit 1 means supported: activateOptions 0x00 gives true, 0x02 gives false.
            this.isActivateIec61850 = ((activateOptions >> 1) & 0x01) == 0;
            properties.Add(new DeviceProperty(Properties.Localization.Support + " IEC61850", this.isActivateIec61850 ? Properties.Localization.Yes : Properties.Localization.No));
            // The three empty entries pad the list to four rows.
            properties.Add(new DeviceProperty(string.Empty, string.Empty));
            properties.Add(new DeviceProperty(string.Empty, string.Empty));
            properties.Add(new DeviceProperty(string.Empty, string.Empty));
            return properties;
        }
    }
}
