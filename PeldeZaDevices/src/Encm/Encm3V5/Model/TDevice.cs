/*
 * Serializable block of byte-sized settings with no initializers, so every value is zero on a new
 * instance, and no setter checks what it is given.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TDevice
{
    [DataMember]
    public byte port { get; set; }

    [DataMember]
    public byte timeout_after_receive { get; set; }

    [DataMember]
    public byte disable_opros { get; set; }

    [DataMember]
    public byte enable101 { get; set; }


    [DataMember]
    public byte disable_synh { get; set; }

    [DataMember]
    public byte far_device_mask_OR { get; set; }

    [DataMember]
    public byte TC_opr_disable { get; set; }

    [DataMember]
    public byte ignorVLAN { get; set; }
    [DataMember]
    public byte useSrcAddr { get; set; }
    [DataMember]
    public byte enableTestMode { get; set; }

    [DataMember]
    public byte enable100_gr1 { get; set; }

    [DataMember]
    public byte enable_keep_alive { get; set; }
    [DataMember]
    public byte nomer100_gr { get; set; }
    [DataMember]
    public byte server { get; set; }
    /// <summary>
    /// overwrite_default_port and enable_keep_alive also exist on TEnableDisable, but as ulong
    /// there. Copying from that class needs an explicit narrowing cast, and in an unchecked context
    /// the cast keeps only the low eight bits.
    /// </summary>
    [DataMember]
    public byte overwrite_default_port { get; set; }
    [DataMember]
    public byte enableFastIP { get; set; }
    [DataMember]
    public byte time_before_opros { get; set; }
}
