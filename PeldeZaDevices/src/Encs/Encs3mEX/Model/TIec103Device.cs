/*
 * Groups the 103-protocol ASDU setting blocks: one for TS and one for TI.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec103Device
    {
        [DataMember]
        //57 asdu Settings part
        public TASDU_103TC asduTsSettings { get; set; }

        [DataMember]
        //65 asdu Settings part
        public TASDU_103TI asduTiSettings { get; set; }
    }

}
