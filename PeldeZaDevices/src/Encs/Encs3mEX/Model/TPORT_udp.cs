using System.Runtime.Serialization;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// UDP polling port settings.
    /// </summary>
    [DataContract]
    public class TPORT_udp
    {
        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public MAC_adr MAC_broadcast { get; set; }

        /// <summary>Если используется VLAN задать значение если нет маску VLAN считать 0</summary>        
        [DataMember]
        public ushort VLAN { get; set; } = 0;    //use for multicast inquiry        

        /// <summary>IP адрес access-контроллера. ENKS – 0+1</summary>        
        [DataMember]
        public IpAddress2 IP_broadcast { get; set; }   //use for multicast inquiry         

        /// <summary>Порт access-контроллера, ENKS - 256+...</summary>        
        [DataMember]
        public ushort udp_remote_port_opros { get; set; }

        /// <summary>Собственный порт UDP для передатчиков – ENKS - 0000, DAMR - 4000h</summary>        
        [DataMember]
        public ushort udp_local_port_opros { get; set; }

        /// <summary>Если как предыдущеек	0//0 VLAN 1VLAN</summary>        
        [DataMember]
        public byte use_vlan { get; set; } = 0;

        /// <summary>Был ли синхронизирован порт переход в режим работа. Для ENKS to new opros service in Slave mode  0- careless 1-synch to this port</summary>        
        [DataMember]
        public byte send_synh_on_port { get; set; } = 0;

        /// <summary>Настройка канального уровня передачи опроса - Наша Переменная</summary>        
        [DataMember]
        public Ttuning tuning { get; set; }
    }//to client enks

}
