/*
 * Data contract that groups one TASDU_103TC and one TASDU_103TI, each null until assigned.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TIec103Device
    {
        [DataMember]
        public TASDU_103TC asduTsSettings { get; set; }

        [DataMember]
        public TASDU_103TI asduTiSettings { get; set; }
    }
}
