using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Identity of an Encs3mV2/V3 device: the configuration length comes from the driver of its
    /// settings version, and the activation options say whether IEC 61850 is enabled.
    /// </summary>
    [DataContract]
    public class Encs3mV2Information : DeviceInformation
    {
        /// <summary>
        /// IEC 61850 is enabled until the option bits say otherwise.
        /// </summary>
        [DataMember]
        public bool isActivateIec61850 { get; set; }

        /// <summary>
        /// Hardware modification of the device (1 and 2 number their serial ports COM-10…COM-1).
        /// </summary>
        [DataMember]
        public uint modificationID { get; set; }

        public Encs3mV2Information()
        {
            isActivateIec61850 = true;
        }

        /// <summary>
        /// A configuration made for a version: its settings are of that version too (the view
        /// model's limits follow settingsVersion).
        /// </summary>
        public Encs3mV2Information(DeviceVersion version) : base(version)
        {
            settingsVersion = version;
            isActivateIec61850 = true;
        }

        public override int GetConfigurationLength()
        {
            var version = (Encs3mV2Version)(int)firmwareVersion.ver_proshivka;
            if (DevicesHelper.IsEncs3mV3Id(deviceId))
            {
                return Encs3mV3Driver.GetDriver(version)?.ConfigurationLength ?? 0;
            }
            return Encs3mV2Driver.GetDriver(version)?.ConfigurationLength ?? 0;
        }

        public override List<DeviceProperty> GetActivateOptions()
        {
            var properties = new List<DeviceProperty>();
            // Bit 1 is active-low: a clear bit means IEC 61850 is enabled.
            isActivateIec61850 = ((activateOptions >> 1) & 0x01) == 0;
            properties.Add(new DeviceProperty(Properties.Localization.Support + " IEC61850", isActivateIec61850 ? Properties.Localization.Yes : Properties.Localization.No));
            return properties;
        }
    }

    /// <summary>
    /// Hardware block of an Encs3mV2/V3 device: quartz frequency, board version and memory size,
    /// three little-endian 32-bit fields.
    /// </summary>
    [DataContract]
    public class Encs3mV2Hardware : DeviceHardware
    {
        [DataMember]
        public uint FrequencyQuartz { get; set; }

        [DataMember]
        public uint BoardVersion { get; set; }

        [DataMember]
        public uint MemorySize { get; set; }

        public override void Parse(byte[] hardware)
        {
            if (hardware.Length >= 4)
            {
                FrequencyQuartz = BitConverter.ToUInt32(hardware, 0);
            }
            if (hardware.Length >= 8)
            {
                BoardVersion = BitConverter.ToUInt32(hardware, 4);
            }
            if (hardware.Length >= 12)
            {
                MemorySize = BitConverter.ToUInt32(hardware, 8);
            }
            OnPropertyChanged(nameof(FrequencyQuartz));
            OnPropertyChanged(nameof(BoardVersion));
            OnPropertyChanged(nameof(MemorySize));
        }

        public override byte[] GetValue()
        {
            var bytes = new List<byte>();
            bytes.AddRange(BitConverter.GetBytes(FrequencyQuartz));
            bytes.AddRange(BitConverter.GetBytes(BoardVersion));
            bytes.AddRange(BitConverter.GetBytes(MemorySize));
            return bytes.ToArray();
        }
    }
}
