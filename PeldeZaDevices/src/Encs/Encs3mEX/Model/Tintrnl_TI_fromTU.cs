using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Internal TI-from-TU setup with a list of SP configurations.
    /// </summary>
    [DataContract]
    public class Tintrnl_TI_fromTU
    {
        /// <summary>
        /// The header and the counts default to zero.
        /// </summary>
        [DataMember]
        public ushort zagolovok { get; set; } = 0;              //  MBG_TS_Promyshenniy::Create_packet
        /// <summary>
        /// A byte, so at most 255.
        /// </summary>
        [DataMember]
        public byte num_TI_TC { get; set; } = 0;                // число симметричных адресов/блоков(после пакета всегда одна группа)  
        [DataMember]
        public byte identifikator { get; set; } = 0;            // идентификатор устройсва	(промышленный)

        /// <summary>Size 16 bytes</summary>
        [DataMember]
        public List<TSPConfig> SPConfig { get; set; }
    }

}
