/*
 * Holds a device version and date, and converts them to and from bytes. The byte constructor reads
 * the first four bytes as the version and the next four as the date. GetBytes writes them back in
 * the same order.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract]
    public class Tabout_encs
    {
        [DataMember()]
        public DeviceVersion version { get; set; }

        [DataMember()]
        public DeviceDate Date { get; set; }

        /// <summary>
        /// Both parts start as new default instances, so GetBytes works on a fresh object.
        /// </summary>
        public Tabout_encs()
        {
            this.version = new DeviceVersion();
            this.Date = new DeviceDate();
        }

        /// <summary>
        /// Stores the given references as passed; if either is null, GetBytes will throw a
        /// NullReferenceException when it reaches that part.
        /// </summary>
        public Tabout_encs(DeviceVersion ver, DeviceDate date)
        {
            this.version = ver;
            this.Date = date;
        }

        /// <summary>
        /// Take and Skip return fewer bytes instead of throwing when data is short; a 6-byte array
        /// gives the version 4 bytes and the date only 2.
        /// </summary>
        public Tabout_encs(byte[] data)
        {
            int offset = 0;
            this.version = new DeviceVersion(data.Take(4).ToArray());
            offset = offset + 4;
            this.Date = new DeviceDate(data.Skip(offset).Take(4).ToArray());
            offset = offset + 4;
        }

        /// <summary>
        /// Writes the version bytes first, then the date, matching the order the byte constructor
        /// reads.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> ret_list = new List<byte>();
            ret_list.AddRange(this.version.GetBytes());
            ret_list.AddRange(this.Date.GetBytes());
            return ret_list.ToArray();
        }
    }
}
