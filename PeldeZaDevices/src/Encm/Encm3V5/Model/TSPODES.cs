/*
 * Serializable settings record with two addresses, a wait time, four byte options and a password.
 * The constructor sets the password to an empty string. A data contract serializer does not run
 * constructors when it deserializes.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    using System.Runtime.Serialization;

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
