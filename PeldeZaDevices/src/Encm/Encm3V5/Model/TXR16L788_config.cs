/*
 * Describes the serial settings for TXR16L788: baud rate, RS485 delay, intersymbol timing, receive
 * trigger and a nested option object holding parity, stop bit and send switches.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TXR16L788_config
    {
        [DataMember]
        public uint baudrate { get; set; }
        [DataMember]
        public byte RS485_delay { get; set; }
        [DataMember]
        public byte intersymbol_time { get; set; }
        [DataMember]
        public byte RxTRG { get; set; }
        /// <summary>
        /// No constructor creates this object, so option is null until assigned.
        /// </summary>
        [DataMember]
        public TXR16L788_config_option option { get; set; }
        [DataMember]
        public byte wait_intersymbol_time { get; set; }
    }

    [DataContract]
    public class TXR16L788_config_option
    {
        [DataMember]
        public byte parity_enable { get; set; }
        [DataMember]
        public byte even_parity { get; set; }
        [DataMember]
        public byte enable_send_on_slave { get; set; }
        [DataMember]
        public byte two_stop_bit { get; set; }
        [DataMember]
        public byte use_intersymbol_time { get; set; }
    }
}
