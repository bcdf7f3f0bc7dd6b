/*
 * Destination of a published frame, serialized as a data contract. It holds the address as a byte
 * list, a VLAN tag and a 16-bit APPID.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
  [DataContract]
  public class TIec61850SettingsDstAddress {
    [DataMember]
    public List<byte> Addr         { get; set; }

    [DataMember]
    public TIec61850SettingsVlanTci VLAN { get; set; }

    [DataMember]
    public ushort APPID            { get; set; }
  }
}
