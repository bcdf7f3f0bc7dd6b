using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Head of a settings image: the version and date it was made for (8 bytes, as the serializers
    /// read them), plus the device id the driver is picked by.
    /// </summary>
    [DataContract]
    public class DeviceInfo
    {
        [DataMember]
        public DeviceVersion version { get; set; }

        [DataMember]
        public uint DeviceID { get; set; }

        [DataMember]
        public DeviceDate Date { get; set; }

        public DeviceInfo()
        {
            version = new DeviceVersion();
            Date = new DeviceDate();
        }

        public DeviceInfo(DeviceVersion version, uint deviceId)
        {
            this.version = version;
            DeviceID = deviceId;
            Date = new DeviceDate();
        }

        public DeviceInfo(DeviceVersion version, DeviceDate time)
        {
            this.version = version;
            Date = time;
        }

        /// <summary>
        /// Version then date, four bytes each.
        /// </summary>
        public byte[] GetBytes()
        {
            var bytes = new List<byte>();
            bytes.AddRange(version.GetBytes());
            bytes.AddRange((Date ?? new DeviceDate()).GetBytes());
            return bytes.ToArray();
        }
    }
}
