/*
 * Data contract of global settings. The first eleven members are ulong and the last seven are
 * single bytes, all serialized under their property names.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TGlobalEnableDisable
    {
        [DataMember]
        public ulong select_GPS_104 { get; set; }

        /// <summary>
        /// The DHCP, NBNS and DEFAULT_NAME settings come in matching pairs, with suffix 1 and
        /// suffix 2.
        /// </summary>
        [DataMember]
        public ulong IP_ENABLE_DHCP1 { get; set; }

        [DataMember]
        public ulong IP_ENABLE_NBNS1 { get; set; }

        [DataMember]
        public ulong IP_DEFAULT_NAME1 { get; set; }

        [DataMember]
        public ulong IP_ENABLE_DHCP2 { get; set; }

        [DataMember]
        public ulong IP_ENABLE_NBNS2 { get; set; }

        [DataMember]
        public ulong IP_DEFAULT_NAME2 { get; set; }

        [DataMember]
        public ulong MAIN { get; set; }

        /// <summary>
        /// The eth1, eth2 and gprs disable values are three separate members with no combined form.
        /// </summary>
        [DataMember]
        public ulong Disable_eth1_in_Slave { get; set; }

        [DataMember]
        public ulong Disable_eth2_in_Slave { get; set; }

        [DataMember]
        public ulong Disable_gprs_in_Slave { get; set; }

        /// <summary>
        /// From here on every member is a byte, so each holds 0 to 255.
        /// </summary>
        [DataMember]
        public byte NUM_LAN { get; set; }

        [DataMember]
        public byte MYIP_ENABLE_RSTP { get; set; }

        [DataMember]
        public byte Enable_PRP { get; set; }

        [DataMember]
        public byte Enable_PTP { get; set; }

        [DataMember]
        public byte Enable_P2P_ptp { get; set; }

        [DataMember]
        public byte two_step_PTP { get; set; }
        [DataMember]
        public byte Hold_Chanel_On { get; set; }
    }
}
