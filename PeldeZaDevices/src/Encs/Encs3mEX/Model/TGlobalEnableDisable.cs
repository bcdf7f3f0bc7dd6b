using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Switches that apply to the whole device. Each flag defaults to zero.
    /// </summary>
    [DataContract]
    public class TGlobalEnableDisable
    {
        /// <summary>Множитель ЭЧБР порта 1</summary>
        [DataMember]
        public ulong select_GPS_104 { get; set; } = 0;

        /// <summary>Включение DHCP клиента или сервера DHCP на порту 1 eth1</summary>
        [DataMember]
        public ulong IP_ENABLE_DHCP1 { get; set; } = 0;

        /// <summary>Включение DHCP клиента или сервера DHCP на порту 2 eth2</summary>
        [DataMember]
        public ulong IP_ENABLE_DHCP2 { get; set; } = 0;

        /// <summary>Включение DHCP клиента или сервера DHCP на порту 3 eth3</summary>
        [DataMember]
        public ulong IP_ENABLE_DHCP3 { get; set; } = 0;

        /// <summary>Включение DHCP клиента или сервера DHCP на порту 4 eth4</summary>
        [DataMember]
        public ulong IP_ENABLE_DHCP4 { get; set; } = 0;

        /// <summary>Разрешить системные запросы по NBNS1 на 1 порту (eth1)</summary>
        [DataMember]
        public ulong IP_ENABLE_NBNS1 { get; set; } = 0;

        /// <summary>Разрешить системные запросы по NBNS1 на 2 порту (eth2)</summary>
        [DataMember]
        public ulong IP_ENABLE_NBNS2 { get; set; } = 0;

        /// <summary>Разрешить системные запросы по NBNS1 на 3 порту (eth3)</summary>
        [DataMember]
        public ulong IP_ENABLE_NBNS3 { get; set; } = 0;

        /// <summary>Разрешить системные запросы по NBNS1 на 4 порту (eth4)</summary>
        [DataMember]
        public ulong IP_ENABLE_NBNS4 { get; set; } = 0;

        /// <summary>Для 1-го eth порта, включить NETBIOS ответы по запросу имени устройства задаваемого nb_name_lan, для прочих случаев как и nb_name_lan указанные в структурах портов eth_define</summary>
        [DataMember]
        public ulong IP_DEFAULT_NAME1 { get; set; } = 0;

        /// <summary>Для 2-го eth порта, включить NETBIOS ответы по запросу имени устройства задаваемого nb_name_lan, для прочих случаев как и nb_name_lan указанные в структурах портов eth_define</summary>
        [DataMember]
        public ulong IP_DEFAULT_NAME2 { get; set; } = 0;

        /// <summary>Для 3-го eth порта, включить NETBIOS ответы по запросу имени устройства задаваемого nb_name_lan, для прочих случаев как и nb_name_lan указанные в структурах портов eth_define</summary>
        [DataMember]
        public ulong IP_DEFAULT_NAME3 { get; set; } = 0;

        /// <summary>Для 4-го eth порта, включить NETBIOS ответы по запросу имени устройства задаваемого nb_name_lan, для прочих случаев как и nb_name_lan указанные в структурах портов eth_define</summary>
        [DataMember]
        public ulong IP_DEFAULT_NAME4 { get; set; } = 0;

        /// <summary>
        /// Stored as MAIN. No meaning is given for it here.
        /// </summary>
        [DataMember]
        public ulong MAIN { get; set; } = 0;

        /// <summary>
        /// Renamed on the wire: the contract member is LAN_2, not Lan2Channel. Renaming the
        /// property does not break saved files, but changing the Name does.
        /// </summary>
        [DataMember(Name = "LAN_2")]
        public ulong Lan2Channel { get; set; } = 0;

        /// <summary>Включить первый тракт LAN резервирования by PRP</summary>
        [DataMember]
        public ulong PRP_LAN1 { get; set; } = 0;

        /// <summary>Включить второй тракт LAN резервирования BY PRP</summary>
        [DataMember]
        public ulong PRP_LAN2 { get; set; } = 0;

        /// <summary>Включить WEB сервере обнаружения устройсв разрешить юзать мультивещание обнаруживать устройство ENKS</summary>
        [DataMember]
        public ulong MYIP_ENABLE_RSTP { get; set; } = 0;

        /// <summary>Включить конфигурирование параметров RSTP по сети</summary>
        [DataMember]
        public ulong Port_Lan_configuration { get; set; } = 0;

        /// <summary>0- RSTP standard compatible backup on 1 LAN 1- RSTP standard compatible backup on 2 LAN 2- backup  out of use b- BACKUP_Structure* 4- PRP sinhro only in ESR device</summary>
        [DataMember]
        public byte BackUP_LAN { get; set; } = 0;
        
        /// <summary>Разрешить работу в резревировании енков</summary>
        [DataMember]
        public byte Enable_backup_enks { get; set; } = 0;

        /// <summary>
        /// The four Slave-mode disable flags have no initializer, so each defaults to zero.
        /// </summary>
        [DataMember]
        public byte Disable_eth1_in_Slave { get; set; }
        [DataMember]
        public byte Disable_eth2_in_Slave { get; set; }
        [DataMember]
        public byte Disable_eth3_in_Slave { get; set; }
        [DataMember]
        public byte Disable_eth4_in_Slave { get; set; }


        /// <summary>
        /// Written as the hex byte 0x00, which equals the default anyway.
        /// </summary>
        [DataMember]
        public byte Hold_Chanel_On { get; set; } = 0x00;//удерживание клапана closeOpen вкл/выкл
    }
}
