/*
 * Serializable pair of a Tsumm_TC value and a Tsumm_parameters value, both null until assigned.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TSumInternalDevice
{
    [DataMember]
    public Tsumm_TC summ_TC { get; set; }
    [DataMember]
    public Tsumm_parameters summ_parameters { get; set; }
}
