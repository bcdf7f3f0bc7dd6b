/*
 * Data contract that groups one Tsumm_TC and one Tsumm_parameters, each null until assigned.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TSumInternalDevice
    {
        [DataMember]
        public Tsumm_TC summ_TC { get; set; }
        [DataMember]
        public Tsumm_parameters summ_parameters { get; set; }
    }
}
