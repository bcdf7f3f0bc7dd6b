/*
 * Data contract pairing a 16-bit address with a byte mask.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract()]
    public class Tconvert_adress_mask
    {
        [DataMember()]
        public ushort adress { get; set; }

        [DataMember()]
        public List<byte> mask { get; set; }

        /// <summary>
        /// A new entry starts with adress at 65535 (ushort.MaxValue) and a mask of sixteen bytes,
        /// all set to 1.
        /// </summary>
        public Tconvert_adress_mask()
        {
            adress = ushort.MaxValue;
            mask = new List<byte>(new byte[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 });
        }
    }
}
