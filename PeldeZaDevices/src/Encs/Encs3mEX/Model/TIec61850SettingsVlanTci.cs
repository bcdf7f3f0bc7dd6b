/*
 * VLAN tag fields for a destination address: VID, CFI and User_priority, each held as a ushort.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
  [DataContract]
  public class TIec61850SettingsVlanTci {
    [DataMember]
    public ushort VID                 { get; set; }

    [DataMember]
    public ushort CFI                 { get; set; }

    [DataMember]
    public ushort User_priority       { get; set; }
  }
}
