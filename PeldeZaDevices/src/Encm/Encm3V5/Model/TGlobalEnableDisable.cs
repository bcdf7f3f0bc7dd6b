/*
 * Serializable global settings in which every member is a ulong except enable_SimulateGPS, which
 * is a byte. A value moves implicitly from that byte to a ulong, but the other direction needs an
 * explicit cast.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TGlobalEnableDisable
{
    [DataMember]
    public ulong select_GPS_104 { get; set; }
    [DataMember]
    public ulong IP_ENABLE_DHCP1 { get; set; }
    [DataMember]
    public ulong IP_ENABLE_NBNS1 { get; set; }
    [DataMember]
    public ulong IP_DEFAULT_NAME1 { get; set; }

    [DataMember]
    public ulong select_Sim_at_power_Up { get; set; }
    [DataMember]
    public ulong ENABLE_Synh_ENLZ { get; set; }
    [DataMember]
    public ulong SELECT_TC_or_232 { get; set; }
    [DataMember]
    public byte enable_SimulateGPS { get; set; }
}
