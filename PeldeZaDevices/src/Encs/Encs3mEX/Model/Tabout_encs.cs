/*
 * Pairs a DeviceVersion with a DeviceDate and converts the pair to and from bytes. GetBytes writes
 * the version bytes and then the date bytes. The byte-array constructor reads the same order back:
 * the first four bytes as the version, the next four as the date.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tabout_encs
    {
        [DataMember]
        public DeviceVersion version { get; set; }
        
        [DataMember]
        public DeviceDate Date { get; set; }
        
        /// <summary>
        /// Creates empty parts, so neither member is null after construction.
        /// </summary>
        public Tabout_encs()
        {
            version = new DeviceVersion();
            Date = new DeviceDate();
        }

        public Tabout_encs(DeviceVersion ver, DeviceDate date)
        {
            version = ver;
            Date = date;
        }

        public Tabout_encs(byte[] data)
        {
            int index = 0;
            // On a shorter array, Take and Skip simply yield fewer bytes; a null array throws
            // before either part is built.
            version = new DeviceVersion(data.Take(4).ToArray());
            index += 4;
            Date = new DeviceDate(data.Skip(index).Take(4).ToArray());
            index += 4;
        }

        public byte[] GetBytes()
        {
            List<byte> result = new List<byte>();
            result.AddRange(version.GetBytes());
            result.AddRange(Date.GetBytes());
            return result.ToArray();
        }
    }
}
