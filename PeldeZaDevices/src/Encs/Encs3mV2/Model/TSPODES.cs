/*
 * Data-contract settings record holding addressSN, addressLN, waitAnswerTime, four byte fields and
 * a password. The constructor sets password to an empty string so a fresh instance never has it
 * null, while every other field starts at zero.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TSPODES
    {
        [DataMember]
        public ushort addressSN { get; set; }

        [DataMember]
        public ushort addressLN { get; set; }

        [DataMember]
        public ushort waitAnswerTime { get; set; }

        [DataMember]
        public byte version { get; set; }

        [DataMember]
        public byte authType { get; set; }

        [DataMember]
        public byte priority { get; set; }

        [DataMember]
        public byte serviceClass { get; set; }

        [DataMember]
        public string password { get; set; }

        public TSPODES()
        {
            password = string.Empty;
        }
    }
}
