/*
 * Serializable header of three fields plus a list of TASDU_103_1_2 entries stored under the name
 * ASDU103_1_2. num_ASDU12 is a separate byte, so nothing here keeps it equal to the list's count.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TASDU_103TC
    {
        [DataMember]
        public UInt16 zagolovok { get; set; }

        [DataMember]
        public Byte num_ASDU12 { get; set; }

        [DataMember]
        public Byte identifikator { get; set; }

        [DataMember(Name = "ASDU103_1_2")]
        public List<TASDU_103_1_2> Asdu12Entries { get; set; }
    }
}
