/*
 * Serializable subscriber record that combines identifying strings, byte options, a source MAC,
 * ConfRev, a TDstAddress and two lists of TExternalParameter.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TGooseSubscriber
{
    [DataMember]
    public string Ied;
    [DataMember]
    public string Ld;
    [DataMember]
    public string Name;
    [DataMember]
    public string GoID;
    [DataMember]
    public string DataSet;

    /// <summary>
    /// These three heap indexes carry no DataMember attribute, so the data contract never writes
    /// them. After saved data is read back they hold 0 until code sets them.
    /// </summary>
    public ushort GooseSubscriberSetting_HeapIndex { get; set; }
    public ushort ExternalDI_HeapIndex { get; set; }
    public ushort ExternalAI_HeapIndex { get; set; }

    [DataMember]
    public byte ignorVLAN { get; set; }
    [DataMember]
    public byte useSrcAddr { get; set; }
    [DataMember]
    public byte enableTestMode { get; set; }
    [DataMember]
    public byte checkTime { get; set; }
    [DataMember]
    public byte checkTest { get; set; }

    [DataMember]
    public MAC_adr SrcAddr;

    [DataMember]
    public uint ConfRev { get; set; }

    [DataMember]
    public TDstAddress DstAddress { get; set; }

    /// <summary>
    /// ExternalDI and ExternalAI have no initializer and stay null until assigned.
    /// </summary>
    [DataMember]
    public List<TExternalParameter> ExternalDI { get; set; }

    [DataMember]
    public List<TExternalParameter> ExternalAI { get; set; }
}
