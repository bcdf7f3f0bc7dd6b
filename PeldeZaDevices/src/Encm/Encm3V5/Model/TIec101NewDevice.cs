/*
 * Groups three T101 addressing blocks, named DI, AI and DIstate, into one serializable object.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TIec101NewDevice
    {
        [DataMember]
        public T101_adressing DI { get; set; }
        [DataMember]
        public T101_adressing AI { get; set; }
        [DataMember]
        public T101_adressing DIstate { get; set; }
    }
}
