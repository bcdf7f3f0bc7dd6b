/*
 * Serializable per-point configuration with an output address, module, group, sign, mode, two
 * float thresholds and a float hysteresis. A container lists these entries under a header word, a
 * count byte and a device number.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TSPConfig
    {
        [DataMember]
        public ushort out_adr { get; set; }
        [DataMember]
        public byte module { get; set; }
        [DataMember]
        public byte float_group { get; set; }
        [DataMember]
        public byte sign { get; set; }
        [DataMember]
        public byte mode { get; set; }
        [DataMember]
        public float thershold_hi { get; set; }
        [DataMember]
        public float thershold { get; set; }
        [DataMember]
        public float histeresis { get; set; }

    }


    [DataContract]
    public class Tintrnl_TI_fromTU
    {
        [DataMember]
        public ushort zagolovok { get; set; }
        [DataMember]
        public byte num_TI_TC { get; set; }
        [DataMember]
        public byte identifikator { get; set; }       //номер устройства
        /// <summary>
        /// Has no initializer, so it is null on a new instance until it is assigned.
        /// </summary>
        [DataMember]
        public List<TSPConfig> SPConfig { get; set; }
    }
}
