/*
 * Holds a device version as four decimal-packed parts, and converts it to and from one uint, four
 * bytes and dotted strings. The uint keeps the parts in decimal digit groups: three digits for
 * ver_proshivka, two for subver_microprogramms, three for ver_microprogramms and two for
 * id_device.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace PeldeZa.Devices
{
    [DataContract]
    public class DeviceVersion
    {
        [DataMember]
        public uint id_device { get; set; }

        [DataMember]
        public uint ver_microprogramms { get; set; }  //Версия программного обеспечения

        [DataMember]
        public uint subver_microprogramms { get; set; } //Подверсия программного обеспечения

        [DataMember]
        public uint ver_proshivka { get; set; } //Версия прошивки

        public string ShortFormat
        {
            get
            {
                return $"{ver_microprogramms}.{subver_microprogramms}.{ver_proshivka}";
            }
        }

        public DeviceVersion()
        {

        }
        public DeviceVersion(uint version)
        {
            ver_proshivka = version % 1000;
            subver_microprogramms = (version / 1000) % 100;
            ver_microprogramms = (version / 100000) % 1000;
            id_device = (version / 100000000) % 100;
        }

        /// <summary>
        /// Reads the first four bytes with BitConverter, in the machine's byte order, so data needs
        /// at least four bytes. GetBytes writes the same layout.
        /// </summary>
        public DeviceVersion(byte[] data) : this(BitConverter.ToUInt32(data, 0))
        {
        }

        public DeviceVersion(uint _id_device, uint _ver_microprogramms, uint _subver_microprogramms, uint _ver_proshivka)
        {
            ver_proshivka = _ver_proshivka;
            subver_microprogramms = _subver_microprogramms;
            ver_microprogramms = _ver_microprogramms;
            id_device = _id_device;
        }

        public uint GetVersion()
        {
            // Inverse of the uint constructor: 28*100000000 + 12*100000 + 3*1000 + 45 gives back
            // 2801203045. Parts larger than their digit group spill into the next group.
            return id_device * 100000000 + ver_microprogramms * 100000 + subver_microprogramms * 1000 + ver_proshivka;
        }

        public byte[] GetBytes()
        {
            uint version = id_device * 100000000 + ver_microprogramms * 100000 + subver_microprogramms * 1000 + ver_proshivka;
            return BitConverter.GetBytes(version);
        }

        public override string ToString()
        {
            return $"{id_device}.{ver_microprogramms}.{subver_microprogramms}.{ver_proshivka}";
        }
    }
}
