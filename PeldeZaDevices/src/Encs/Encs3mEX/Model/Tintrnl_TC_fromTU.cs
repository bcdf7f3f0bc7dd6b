/*
 * Serializable block holding a ushort header, a byte count, a byte identifier and a list of ushort
 * set times.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tintrnl_TC_fromTU
    {

        [DataMember]
        public ushort zagolovok { get; set; } = 0; //  MBG_TS_Promyshenniy::Create_packet
        [DataMember]
        public byte num_TU_TC { get; set; } = 0; //      число ТС    (после пакета всегда одна группа)
        [DataMember]
        public byte identifikator { get; set; } = 0;        // идентификатор устройсва	(промышленный)

        /// <summary>
        /// Without an initializer this list stays null until assigned. This code does not tie
        /// num_TU_TC to its length.
        /// </summary>
        [DataMember]
        public List<ushort> time_of_set_ts { get; set; }
    }

}
