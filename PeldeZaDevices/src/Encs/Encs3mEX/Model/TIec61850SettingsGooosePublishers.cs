/*
 * Serializable group of publisher settings. It holds four unsigned timer values, T0 to T3, shared
 * by the group and a list of the individual control blocks in GoCBs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
  [DataContract]
  public class TIec61850SettingsGooosePublishers {
    [DataMember]
    public uint TimerT0         { get; set; }

    [DataMember]
    public uint TimerT1		{ get; set; }

    [DataMember]
    public uint TimerT2		{ get; set; }

    [DataMember]
    public uint TimerT3		{ get; set; }

    [DataMember]
    public List<TIec61850SettingsGooosePublisher> GoCBs { get; set; }
  }
}
