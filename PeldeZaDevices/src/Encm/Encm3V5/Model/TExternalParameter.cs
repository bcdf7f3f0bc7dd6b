/*
 * Serializable parameter record holding an Id, four path strings and four index bytes. The index
 * bytes are public fields rather than properties, and the data contract still serializes them.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TExternalParameter
{
    [DataMember]
    public byte Id { get; set; }
    [DataMember]
    public string ObjectPath { get; set; }

    [DataMember]
    public string ValuePath { get; set; }

    [DataMember]
    public string QualityPath { get; set; }

    [DataMember]
    public string TimePath { get; set; }

    [DataMember]
    public byte Structure_DataSetParameterIndex;

    [DataMember]
    public byte StVal_DataSetParameterIndex;

    [DataMember]
    public byte q_DataSetParameterIndex;

    [DataMember]
    public byte t_DataSetParameterIndex;
}
