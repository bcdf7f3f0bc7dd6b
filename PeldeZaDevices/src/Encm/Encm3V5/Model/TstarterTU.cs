/*
 * Serializable set of sixteen ushort settings. Members named ignore_, use_ and invert_ are also
 * ushort, and nothing here limits them to 0 or 1.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TstarterTU
{
    /// <summary>
    /// The TCdevice and TCmust_be members form two address-and-invert pairs.
    /// </summary>
    [DataMember]
    public ushort out_adr_TCdevice { get; set; }
    [DataMember]
    public ushort invert_TCdevice { get; set; }
    [DataMember]
    public ushort out_adr_TCmust_be { get; set; }
    [DataMember]
    public ushort invert_TCmust_be { get; set; }
    /// <summary>
    /// These six TU_on members are mirrored by the six TU_off members below, where the use_table_
    /// name swaps on and off.
    /// </summary>
    [DataMember]
    public ushort adr_TU_on { get; set; }
    [DataMember]
    public ushort ignore_TUon { get; set; }
    [DataMember]
    public ushort use_reserv_table_TUon { get; set; }
    [DataMember]
    public ushort use_table_TUon_TABLEoff { get; set; }
    [DataMember]
    public ushort invert_TUon { get; set; }
    [DataMember]
    public ushort use_ustavka_when_TUon { get; set; }
    [DataMember]
    public ushort adr_TU_off { get; set; }
    [DataMember]
    public ushort ignore_TUoff { get; set; }
    [DataMember]
    public ushort use_reserv_table_TUoff { get; set; }
    [DataMember]
    public ushort use_table_TUoff_TABLEon { get; set; }
    [DataMember]
    public ushort invert_TUoff { get; set; }
    [DataMember]
    public ushort use_ustavka_when_TUoff { get; set; }
}
