/*
 * Serializable data contract with two data members, a Tsumm_TC and a Tsumm_parameters, plus a
 * parameterless constructor.
 */
using System.Runtime.Serialization;
using Es.Devices.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TSumDevice
    {
        [DataMember]
        public Tsumm_TC summ_TC { get; set; }
        [DataMember]
        public Tsumm_parameters summ_parameters { get; set; }
        public TSumDevice()
        {
        }
    }
}
