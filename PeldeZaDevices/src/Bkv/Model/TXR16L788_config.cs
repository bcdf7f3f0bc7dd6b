using System.Runtime.Serialization;

namespace PeldeZa.Devices.Bkv.Model
{
    /// <summary>
    /// Settings of one UART. The image holds the baud rate in hundreds in 16 bits (192 is 19200),
    /// so unlike the ENCS twins it is a ushort. The option block is created with the object, as
    /// the defaults write into it directly.
    /// </summary>
    [DataContractAttribute]
    public class TXR16L788_config
    {
        public TXR16L788_config()
        {
            option = new TXR16L788_config_option();
        }

        [DataMemberAttribute]
        public ushort baudrate { get; set; }
        /// <summary>
        /// 0..150, in units of 20 bit times.
        /// </summary>
        [DataMemberAttribute]
        public byte RS485_delay { get; set; }
        [DataMemberAttribute]
        public byte RxTRG { get; set; }
        [DataMemberAttribute]
        public TXR16L788_config_option option { get; set; }
    }

    [DataContractAttribute]
    public class TXR16L788_config_option
    {
        [DataMemberAttribute]
        public bool parity_enable { get; set; }
        /// <summary>
        /// Even parity when set, odd when clear.
        /// </summary>
        [DataMemberAttribute]
        public bool even_parity { get; set; }
    }
}
