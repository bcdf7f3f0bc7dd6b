/*
 * Serializable address with a byte mask list, given non-zero defaults when it is constructed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tconvert_adress_mask
{
    [DataMember]
    public ushort adress { get; set; }
    [DataMember]
    public List<byte> mask { get; set; }

    /// <summary>
    /// A new entry gets adress 65535, the largest ushort value, and a mask of 16 bytes that are all
    /// set to 1.
    /// </summary>
    public Tconvert_adress_mask()
    {
        adress = 65535;

        mask = new List<byte>()
        {
           1,
           1,
           1,
           1,
           1,
           1,
           1,
           1,
           1,
           1,
           1,
           1,
           1,
           1,
           1,
           1
        };
    }
}
