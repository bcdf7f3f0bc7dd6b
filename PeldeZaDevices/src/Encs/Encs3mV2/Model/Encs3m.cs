/*
 * Data-contract classes that hold configuration records for serialization. They cover address
 * pools, SPA-bus request counts and lists, Modbus composite request lists, three pool groups for
 * one device kind, and SNMP community records. They carry no logic of their own. The binary
 * serializers fill them on reading and walk them on writing, and each Tudp_snmp entry maps to a
 * fixed 20-byte record.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

/// <summary>
/// TIec101NewDevice holds three of these, one each for DI, AI and DIstate.
/// </summary>
[DataContract]
public class T101_adressing
{
    [DataMember]
    public List<T101_address_pool> address_pools { get; set; }
}

[DataContract]
public class TASDU_SPAbus
{
    [DataMember]
    public byte num_Zaprosov_TC { get; set; }

    [DataMember]
    public byte num_Zaprosov_2TC { get; set; }

    [DataMember]
    public byte num_Zaprosov_TI { get; set; }

    [DataMember]
    public List<TASDU_SPAbus_zapros> TsRequests { get; set; }

    [DataMember]
    public List<TASDU_SPAbus_zapros> DoubleTsRequests { get; set; }

    [DataMember]
    public List<TASDU_SPAbus_zapros> TiRequests { get; set; }
}

[DataContract]
public class TASDU_SPAbus_zapros
{
    [DataMember]
    public ushort Num_param_in_answer { get; set;}

    [DataMember]
    public string str { get; set; }
}

[DataContract]
public class TModbComp_zapros
{
    [DataMember]
    public List<Tmodbus_composit> modbComp_zapros { get; set; }
}
[DataContract]
public class T101_address_pool
{
    [DataMember]
    public ushort num_TCTI { get; set; }

    [DataMember]
    public ushort starting_address { get; set; }
}

[DataContract]
public class Tmodbus_composit
{
    [DataMember]
    public byte num_TCTI_in_zapros { get; set; }

    [DataMember]
    public byte funcTI_3_4 { get; set; }

    [DataMember]
    public byte funcTC_1234 { get; set; }

    [DataMember]
    public byte two_register_on_TI { get; set; }

    [DataMember]
    public byte sequence_of_register { get; set; }

    [DataMember]
    public byte sequence_of_byte_in_reg { get; set; }

    [DataMember]
    public byte select_TC0_or_TI1_zapros { get; set; }

    [DataMember]
    public ushort starting_address { get; set; }
}

[DataContract]
public class TIec101NewDevice
{
    [DataMember]
    public T101_adressing DI { get; set; }

    [DataMember]
    public T101_adressing AI { get; set; }

    [DataMember]
    public T101_adressing DIstate { get; set; }
}

/// <summary>
/// The V29 serializer reads and writes each instance as 20 bytes: a 16-byte community field, a
/// ushort flag word and two zero alignment bytes.
/// </summary>
[DataContract]
public class Tudp_snmp
{
    /// <summary>
    /// Only bit 0 survives a binary round trip, because the serializer masks away every other bit
    /// on both reading and writing.
    /// </summary>
    [DataMember]
    public ushort Disable_standart_community { get; set; }

    [DataMember]
    public string Community { get; set; }
}
