using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.Encs3mV2;
using PeldeZa.Devices.Enkm.EnkmV2;
using PeldeZa.Properties;

namespace PeldeZa.Devices
{
    /// <summary>
    /// What a controller learns from a unit when it identifies it: ids, versions, serial number,
    /// hardware. Each family derives its own; they are copied through a JSON round trip typed as
    /// DeviceInformation (DeviceModel.SetDeviceInformation), hence the KnownType list.
    /// </summary>
    [KnownType(typeof(BkvInformation))]
    [KnownType(typeof(Encs3mInformation))]
    [KnownType(typeof(Encs3mEXInformation))]
    [KnownType(typeof(Encm3V5Information))]
    [KnownType(typeof(EncmV2Information))]
    [KnownType(typeof(Encs3mV2Information))]
    [KnownType(typeof(EnmuInformation))]
    [DataContract]
    public class DeviceInformation
    {
        [DataMember]
        public DeviceVersion firmwareVersion { get; set; }

        [DataMember]
        public uint deviceId { get; set; }

        [DataMember]
        public uint serialNumber { get; set; }

        [DataMember]
        public DeviceVersion settingsVersion { get; set; }

        [DataMember]
        public uint settingsTime { get; set; }

        [DataMember]
        public DeviceHardware hardware { get; set; }

        [DataMember]
        public uint hardwareVersion { get; set; }

        [DataMember]
        public byte activateOptions { get; set; }

        [DataMember]
        public string additionInformation { get; set; }

        /// <summary>
        /// 0 and all ones are what an unset or erased serial number reads as.
        /// </summary>
        public bool isSerialNumberSpecified => serialNumber != 0 && serialNumber != uint.MaxValue;

        public string serialNumberString => isSerialNumberSpecified ? serialNumber.ToString() : "-";

        public string hardwareVersionString => hardwareVersion.ToString();

        public DeviceInformation()
        {
            firmwareVersion = new DeviceVersion();
            settingsVersion = new DeviceVersion();
        }

        public DeviceInformation(DeviceVersion version) : this()
        {
            firmwareVersion = version;
        }

        public virtual string GetHwVersion()
        {
            return string.Empty;
        }

        public virtual string GetHardwareVersion()
        {
            return GetHwVersion();
        }

        /// <summary>
        /// The settings length of the driver that serves this firmware; 0 when none does.
        /// </summary>
        public virtual int GetConfigurationLength()
        {
            return DevicesHelper.InitDriver(new DeviceInfo(firmwareVersion, deviceId))?.ConfigurationLength ?? 0;
        }

        public virtual string GetModificationName()
        {
            return string.Empty;
        }

        public virtual List<DeviceProperty> GetAdditionalProperties()
        {
            return GetActivateOptions();
        }

        public virtual string GetAdditionInformation()
        {
            return additionInformation ?? string.Empty;
        }

        public virtual List<DeviceProperty> GetActivateOptions()
        {
            return new List<DeviceProperty>();
        }

        public virtual string GetIdentificationInformation()
        {
            return $"{Localization.SerialNumber}: {serialNumberString}, {Localization.FirmwareVersion}: {firmwareVersion?.ShortFormat}";
        }

        public override string ToString()
        {
            return $"{serialNumberString} ({firmwareVersion})";
        }
    }
}
