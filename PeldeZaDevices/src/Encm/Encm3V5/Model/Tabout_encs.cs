/*
 * Holds a DeviceVersion and a DeviceDate and converts them to and from a flat byte array, with the
 * version first and the date second.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tabout_encs
{
    [DataMember]
    public DeviceVersion version { get; set; }
    [DataMember]
    public DeviceDate Date { get; set; }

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

    /// <summary>
    /// Reads bytes 0 to 3 as the version and bytes 4 to 7 as the date. For a 10-byte array, bytes 8
    /// and 9 are ignored. A shorter array hands fewer bytes to the constructors.
    /// </summary>
    public Tabout_encs( byte[] data)
    {
        int offset = 0;
        version = new DeviceVersion(data.Take(4).ToArray());
        offset = offset + 4;
        Date = new DeviceDate(data.Skip(offset).Take(4).ToArray());
    }

    /// <summary>
    /// Writes the version bytes before the date bytes, the same order the byte constructor reads
    /// them.
    /// </summary>
    public byte[] GetBytes()
    {
        var list = new List<byte>();
        list.AddRange(version.GetBytes());      
        list.AddRange(Date.GetBytes());
        return list.ToArray();
    }
}
