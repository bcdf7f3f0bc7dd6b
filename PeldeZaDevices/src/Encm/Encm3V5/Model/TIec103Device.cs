/*
 * Serializable pair of TASDU_103TC and TASDU_103TI settings; both are null until assigned.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TIec103Device
{
    [DataMember]
    public TASDU_103TC asduTsSettings { get; set; }
    [DataMember]
    public TASDU_103TI asduTiSettings { get; set; }
}
