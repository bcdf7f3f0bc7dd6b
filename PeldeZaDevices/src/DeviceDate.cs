using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Date of a settings image, packed as a decimal uint the way DeviceVersion packs versions:
    /// day * 1000000 + month * 10000 + year, so 18.11.2014 is 18112014 (bytes 0E 5E 14 01).
    /// </summary>
    [DataContract]
    public class DeviceDate
    {
        [DataMember]
        public uint day { get; set; }

        [DataMember]
        public uint month { get; set; }

        [DataMember]
        public uint year { get; set; }

        public DeviceDate()
        {
        }

        public DeviceDate(DateTime date) : this((uint)date.Day, (uint)date.Month, (uint)date.Year)
        {
        }

        public DeviceDate(uint date)
        {
            year = date % 10000;
            month = (date / 10000) % 100;
            day = (date / 1000000) % 100;
        }

        /// <summary>
        /// Reads the first four bytes in machine byte order, as DeviceVersion(byte[]) does.
        /// </summary>
        public DeviceDate(byte[] data) : this(BitConverter.ToUInt32(data, 0))
        {
        }

        public DeviceDate(uint day, uint month, uint year)
        {
            this.day = day;
            this.month = month;
            this.year = year;
        }

        public uint GetDate()
        {
            return day * 1000000 + month * 10000 + year;
        }

        public byte[] GetBytes()
        {
            return BitConverter.GetBytes(GetDate());
        }

        public override string ToString()
        {
            return $"{day:00}.{month:00}.{year:0000}";
        }
    }
}
