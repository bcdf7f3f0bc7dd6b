/*
 * Serializable set of settings in which every member is a ulong, unlike the byte members of
 * TDevice that share some of these names. Nothing here gives the values a range or a meaning, and
 * any 64-bit value is accepted. Each member is written under its own name, so renaming a property
 * changes the serialized contract and stops data saved earlier from being read into it.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TEnableDisable
{
    [DataMember]
    public ulong enable_TU { get; set; }

    [DataMember]
    public ulong enable_programming { get; set; }
    [DataMember]
    public ulong enable_synh_time { get; set; }
    [DataMember]
    public ulong enable_sverhadaptive { get; set; }
    [DataMember]
    public ulong overwrite_default_port { get; set; }
    [DataMember]
    public ulong active_socket { get; set; }
    [DataMember]
    public ulong NT { get; set; }
    [DataMember]
    public ulong IV { get; set; }
    [DataMember]
    public ulong enable_keep_alive { get; set; }
    [DataMember]
    public ulong only_one_archive_TI_in_adaptive_kadr { get; set; }
    [DataMember]
    public ulong select_interface { get; set; }
    /// <summary>
    /// select_protocol and Select_port differ in letter case, and that case matters both to C# and
    /// to the serialized member names.
    /// </summary>
    [DataMember]
    public ulong select_protocol { get; set; }
    [DataMember]
    public ulong Select_port { get; set; }
    [DataMember]
    public ulong Disable_background_TI { get; set; }
    [DataMember]
    public ulong Disable_background_TC { get; set; }
    [DataMember]
    public ulong Enable_compress_tx_algoritm { get; set; }
    [DataMember]
    public ulong enable_adaptive_tc_oprosa { get; set; }
    [DataMember]
    public ulong Disable_background_quality { get; set; }
    [DataMember]
    public ulong far_chanel_mask_AND { get; set; }
    [DataMember]
    public ulong far_chanel_mask_OR { get; set; }
    [DataMember]
    public ulong modbus_long_send { get; set; }
    [DataMember]
    public ulong enable_direct_TU { get; set; }
    [DataMember]
    public ulong cut_time_from_TC_ti { get; set; }
    [DataMember]
    public ulong cut_time_from_TII_ti { get; set; }
    [DataMember]
    public ulong select_adr_out_table { get; set; }
    [DataMember]
    public ulong archive_TI_chanel { get; set; }
    [DataMember]
    public ulong disableFastIP { get; set; }
    [DataMember]
    public ulong disable_chanel { get; set; }
}
