/*
 * Settings for one published control block, serialized as a data contract. These cover the
 * interface index, the byte indexes of the logical device, logical node and instance, the enable
 * flag, the names, data set index, configuration revision and the destination address.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
  [DataContract]
  public class TIec61850SettingsGooosePublisher {
    [DataMember]
    public byte EthIndex	   { get; set; }

    /// <summary>
    /// The serialized names Ld, Ln and Ln_i differ from the property names. Renaming the property
    /// keeps the wire name, but changing Name here changes what is read and written.
    /// </summary>
    [DataMember(Name = "Ld")]
    public byte LogicalDevice          { get; set; }

    [DataMember(Name = "Ln")]
    public byte LogicalNode            { get; set; }

    [DataMember(Name = "Ln_i")]
    public byte LogicalNodeInstance    { get; set; }

    [DataMember]
    public bool Enable                 { get; set; }

    [DataMember]
    public string Name                 { get; set; }

    [DataMember]
    public string GoID                 { get; set; }

    [DataMember]
    public byte DataSet                { get; set; }

    [DataMember]
    public uint ConfRev                { get; set; }

    [DataMember]
    public TIec61850SettingsDstAddress DstAddress { get; set; }
  }
}
