using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Internal starter-TU setup: a header, counts, and the starter list.
    /// </summary>
    [DataContract]
    public class Tintrnl_starterTU
    {

        /// <summary>
        /// The two byte members below default to zero.
        /// </summary>
        [DataMember]
        public ushort zagolovok { get; set; } = 0;//for  MBG_TS_Promyshenniy::Create_packet
        [DataMember]
        public byte num_summ_TC { get; set; } = 0;         // число групп TC        (после пакета всегда одна группа)
        [DataMember]
        public byte identifikator { get; set; } = 0;       // идентификатор устройсва	(промышленный)

        /// <summary>
        /// Null until assigned; this class has no constructor to create it.
        /// </summary>
        [DataMember]
        public List<TstarterTU> starterTU { get; set; }
    }

}
