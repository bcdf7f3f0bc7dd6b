/*
 * Serializable header of three fields plus a list of TASDU_103_3_9 entries stored under the name
 * ASDU103_3_9. num_ASDU39 is a separate byte, so nothing here keeps it equal to the list's count.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TASDU_103TI
    {
        [DataMember]
        public UInt16 zagolovok { get; set; }

        [DataMember]
        public Byte num_ASDU39 { get; set; }

        [DataMember]
        public Byte identifikator { get; set; }

        [DataMember(Name = "ASDU103_3_9")]
        public List<TASDU_103_3_9> Asdu39Entries { get; set; }
    }
}
