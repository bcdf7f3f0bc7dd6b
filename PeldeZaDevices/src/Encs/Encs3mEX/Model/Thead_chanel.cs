using System.Linq;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Channel header: the endpoint, a timeout, link tuning, the switches, and the start addresses.
    /// </summary>
    [DataContract]
    public class Thead_chanel
    {
        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public IpAddress2 IP { get; set; }

        /// <summary>port of enks that allow recieve UDP datagram only to particular port .for calculate delta time and filter packet</summary>        
        [DataMember]
        public ushort port { get; set; }

        /// <summary>прескочить передачу по таймауту - признаков жизни нет</summary>        
        [DataMember]
        public ushort timeout_chanel { get; set; }//advise only on port type EPIQ
        
        /// <summary>ENKS &Slave_Balans</summary>      
        [DataMember]
        public Tlink_tuning chanel_tuning { get; set; }

        /// <summary>for every direction (input, control, gen)</summary>        
        [DataMember]
        public TEnableDisable enable { get; set; }

        /// <summary>for request about TI from opros</summary>        
        [DataMember]
        public uint start_adress_TI { get; set; } = 0;

        /// <summary>for request about TC and STI from opros</summary>        
        [DataMember]
        public uint start_adress_TC { get; set; } = 0;

        /// <summary>for request about TC (STI) from opros</summary>        
        [DataMember]
        public uint start_adress_TC_oprosa { get; set; } = 0;

        /// <summary>for request about TU from opros</summary>        
        [DataMember]
        public uint start_adress_TU { get; set; } = 0;

        /// <summary>for request about SP from opros</summary>        
        [DataMember]
        public uint start_adress_SP { get; set; } = 0;
    }
}
