using System.Collections.Generic;
using TNAT_Table = PeldeZa.Devices.Encs.Encs3mV2.Model.TNAT_Table;
using TPORT_udp_snmp = PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp_snmp;
using TVirtual_Uart_IP = PeldeZa.Devices.Encs.Encs3mV2.Model.TVirtual_Uart_IP;
using Tudp_snmp = PeldeZa.Devices.Encs.Encs3mV2.Model.Tudp_snmp;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Initial settings of the first version (all later versions use it too): every section
    /// present and empty, so each version's serializer writes its unused form of every record.
    /// </summary>
    public class Encs3mEXV01Initializer : Encs3mEXInitializer
    {
        public override Encs3mEXModel Init()
        {
            _model = new Encs3mEXModel
            {
                MyIP = new List<IpAddress2>(),
                EnableDisable = new TGlobalEnableDisable(),
                password = "",
                info_string = "",
                ethernet_define = new List<Tethernet_define>(),
                Routing_Table = new List<TRouting_Table>(),
                NAT_Table = new List<TNAT_Table>(),
                NAT_UDP_Table = new List<TNAT_Table>(),
                rstpcfg = new TRSTPConfig(),
                BackUP = new TBackUP_IP { Remote_enks = new IpAddress2() },
                global_104eth = new Iec104Settings2(),
                global_104gprs = new Iec104Settings2(),
                timers_to_synh_ok = new List<uint>(),
                head_chanels = new List<Thead_chanel>(),
                uart_roms = new List<TXR16L788_config>(),
                Virtual_Uart_IP = new List<TVirtual_Uart_IP>(),
                Port_udp = new List<TPORT_udp>(),
                Port_udp_snmp = new List<TPORT_udp_snmp>(),
                udp_snmp = new List<Tudp_snmp>(),
                heading_devices = new List<Theading_device>(),
                TC_opr_descriptor = new TTC_opr_descriptor
                {
                    periodic_algoritm = new List<Tperiodic_algoritm>
                    {
                        new Tperiodic_algoritm { mask = ChannelMask() },
                        new Tperiodic_algoritm { mask = ChannelMask() },
                    },
                    mask_adaptive = ChannelMask(),
                    mask100 = ChannelMask(),
                },
                NTPs_adj = new List<NtpAdjustment> { Ntp(), Ntp() },
                AVR_adj = new TAVR
                {
                    Mask = ChannelMask(),
                    TcSvnState = new AvrTcConfig(),
                    TcShvnChannelA = new AvrTcConfig(),
                    TcShvnChannelB = new AvrTcConfig(),
                    TC_avr_not_ready = new AvrTcConfig(),
                    TcOvercurrent = new AvrTcConfig(),
                    TuSvnDisable = new AvrTuConfig(),
                    TuShvnAEnable = new AvrTuConfig(),
                    TuShvnBEnable = new AvrTuConfig(),
                    TuOvercurrentEnable = new AvrTuConfig(),
                    TuOvercurrentDisable = new AvrTuConfig(),
                },
                convert_table_TI = new Tconvert_table(),
                convert_table_TC = new Tconvert_table(),
                convert_table_TC_opr = new Tconvert_table(),
                convert_table_TU_ON = new Tconvert_table_TU_V2(),
                convert_table_TU_OFF = new Tconvert_table_TU_V2(),
                convert_table_SP = new Tconvert_table_SP(),
                groupTI_parameters = new List<byte>(),
                groupTC_parameters = new List<byte>(),
                Group_descriptor = new List<TGroup_descriptor>(),
                convert_adress_table = new Tconvert_adress_table { reserv_convert_adress_SP = new Tconvert_table_SP() },
                indexKoeff_TI_parameters = new List<byte>(),
                Koeff = new List<float>(),
                TU_ON_chanels_mask = new List<List<byte>>(),
                TU_OFF_chanels_mask = new List<List<byte>>(),
                heap = new List<byte>(),
                Iec61850 = new TIec61850Settings
                {
                    Common = new TIec61850SettingsCommon(),
                    Mms = new TIec61850SettingsMms(),
                    Model = new TIec61850SettingsModel { ModelHeap = new List<byte>(), Ld_Settings = new List<TIec61850Model_LogicalDevice>() },
                    DataSets = new List<TIec61850SettingsDataSet>(),
                    Reports = new List<TIec61850SettingsReport>(),
                    GoosePublishers = new TIec61850SettingsGooosePublishers { GoCBs = new List<TIec61850SettingsGooosePublisher>() },
                    Heap = new List<byte>(),
                },
            };
            return _model;
        }

        /// <summary>
        /// An NTP slot with nothing enabled.
        /// </summary>
        private static NtpAdjustment Ntp()
        {
            return new NtpAdjustment
            {
                NTPEnableDisable = new TNTPEnableDisable(),
                NTP_multicast = new IpAddress2(),
                MAC_multicast = new MAC_adr(),
                NTP_server = new IpAddress2(),
            };
        }

        /// <summary>
        /// A mask of the 16 channels, none selected.
        /// </summary>
        private static List<byte> ChannelMask()
        {
            return new List<byte>(new byte[16]);
        }
    }
}
