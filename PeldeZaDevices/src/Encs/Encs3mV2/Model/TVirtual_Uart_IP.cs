/*
 * Model of one virtual UART carried over TCP; the V32 serializer reads and writes six of them. The
 * byte fields share one 16-bit word on the wire, so each must fit its bit width. The four switches
 * count as set when non-zero, time_between_rx_tcp_frame fits 0 to 15, Select_port 0 to 3 and
 * keep_alive_timeout 0 to 63. The constructor creates IP so a fresh instance has an address to
 * pack.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TVirtual_Uart_IP
    {
        #region Encs3mV2 Properties

        [DataMember]
        public IpAddress2 IP { get; set; }

        [DataMember]
        public ushort tcp_port { get; set; }

        [DataMember]
        public byte enable_uart { get; set; }

        [DataMember]
        public byte active_socket { get; set; }

        [DataMember]
        public byte enable_keep_alive { get; set; }

        [DataMember]
        public byte disableFastIP { get; set; } //  отключение быстрой реакции сокета TCP по началу приема пакета

        
        [DataMember]
        public byte time_between_rx_tcp_frame { get; set; }

        [DataMember]
        public byte Select_port { get; set; }

        [DataMember]
        public byte keep_alive_timeout { get; set; }

        #endregion

        #region Constructors
        public TVirtual_Uart_IP()
        {
            IP = new IpAddress2();
        }
        #endregion
    }
}
