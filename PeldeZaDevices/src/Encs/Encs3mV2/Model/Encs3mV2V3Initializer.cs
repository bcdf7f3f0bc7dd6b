using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Default model of version 3, section by section (the later versions' initializers override
    /// sections). The sections version 2 already has are taken from the shipped version-2 default
    /// image; those version 3 adds (LAN definitions, routing, the two NTP servers, AVR) start
    /// unused.
    /// </summary>
    public class Encs3mV2V3Initializer : Encs3mV2Initializer
    {
        private Encs3mV2Model _defaults;

        /// <summary>
        /// The shipped version-2 default, read with the version-2 serializer.
        /// </summary>
        protected Encs3mV2Model Defaults
        {
            get
            {
                if (_defaults == null)
                {
                    var hexFile = new HexFile();
                    HexParser.Parse(ref hexFile.hexLines, new Encs3mV2V2DefaultSetting().GetDefaultSetting());
                    _defaults = new Encs3mV2V2Serializer().Deserialize(hexFile.GetBytes());
                }
                return _defaults;
            }
        }

        public override Encs3mV2Model Init()
        {
            _model = new Encs3mV2Model();
            InitList();
            return _model;
        }

        public virtual void InitList()
        {
            InitInfo();
            InitMyIP();
            InitGlobalEnableDisable();
            InitPassword();
            InitInfoString();
            InitEthernet();
            InitRoutingTable();
            InitGlobal104();
            InitTuWaitRingModem();
            InitEphemeralPorts();
            InitChannels();
            InitUarts();
            InitUdpPort();
            InitCommonAskTime();
            InitDevices();
            InitTsOprosDescripter();
            InitNtp();
            InitAddressingTi();
            InitAddressingTs();
            InitAddressingTsOprosa();
            InitAddressingTu();
            InitGroupTiParameters();
            InitGroupTsParameters();
            InitGroups();
            InitAvr();
        }

        public virtual void InitInfo()
        {
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(3u, 10u, 5u, 3u), new DeviceDate(DateTime.Now));
            _model.deviceInformation = new DeviceInformation(new DeviceVersion(3u, 10u, 5u, 3u));
        }

        public virtual void InitMyIP()
        {
            _model.MyIP = Defaults.MyIP.Select(ip => new IpAddress2 { IPstring = ip.IPstring }).ToList();
        }

        public virtual void InitGlobalEnableDisable()
        {
            _model.EnableDisable = Defaults.EnableDisable;
        }

        public virtual void InitPassword()
        {
            _model.password = Defaults.password;
        }

        public virtual void InitInfoString()
        {
            _model.info_string = Defaults.info_string;
        }

        /// <summary>
        /// The two LANs keep their NetBIOS names; mask and gateway start empty.
        /// </summary>
        public virtual void InitEthernet()
        {
            _model.nb_name_lan = Defaults.nb_name_lan;
            _model.ethernet_define = new List<Tethernet_define>();
            for (int i = 0; i < 2; i++)
            {
                _model.ethernet_define.Add(new Tethernet_define
                {
                    nb_name_lan = Defaults.nb_name_lan?.ElementAtOrDefault(i) ?? string.Empty,
                    SubnetMask = new IpAddress2(new byte[4]),
                    GatewayIP = new IpAddress2(new byte[4])
                });
            }
        }

        /// <summary>
        /// Sixteen routes, none in use.
        /// </summary>
        public virtual void InitRoutingTable()
        {
            _model.Routing_Table = new List<TRouting_Table>();
            for (int i = 0; i < 16; i++)
            {
                _model.Routing_Table.Add(new TRouting_Table
                {
                    Dst_net = new IpAddress2(new byte[4]),
                    net_mask = new IpAddress2(new byte[4]),
                    GatewayIP = new IpAddress2(new byte[4])
                });
            }
        }

        public virtual void InitGlobal104()
        {
            _model.global_104eth = Defaults.global_104eth;
            _model.global_104gprs = Defaults.global_104gprs;
        }

        public virtual void InitTuWaitRingModem()
        {
            _model.TU_wait_ring_modem = Defaults.TU_wait_ring_modem;
        }

        public virtual void InitEphemeralPorts()
        {
            _model.EPHEMERAL_PORT_START = Defaults.EPHEMERAL_PORT_START;
            _model.EPHEMERAL_PORT_END = Defaults.EPHEMERAL_PORT_END;
        }

        public virtual void InitChannels()
        {
            _model.head_chanels = Defaults.head_chanels;
        }

        public virtual void InitUarts()
        {
            _model.uart_roms = Defaults.uart_roms;
        }

        public virtual void InitUdpPort()
        {
            _model.Port_udp = Defaults.Port_udp;
        }

        public virtual void InitCommonAskTime()
        {
            _model.common_ask_time = Defaults.common_ask_time;
        }

        public virtual void InitDevices()
        {
            _model.heading_devices = Defaults.heading_devices;
            foreach (var heading_device in _model.heading_devices)
            {
                InitDevicesLinkTuning(heading_device);
            }
        }

        public virtual void InitDevicesLinkTuning(Theading_device heading_device)
        {
        }

        public virtual void InitTsOprosDescripter()
        {
            _model.TC_opr_descriptor = Defaults.TC_opr_descriptor;
        }

        /// <summary>
        /// Two NTP servers: the first takes the version-2 settings, the second starts unused.
        /// </summary>
        public virtual void InitNtp()
        {
            _model.NTP_adj = Defaults.NTP_adj;
            _model.NTPs_adj = new List<TNTP_adj>();
            for (int i = 0; i < 2; i++)
            {
                if (i == 0 && Defaults.NTP_adj != null)
                {
                    _model.NTPs_adj.Add(Defaults.NTP_adj);
                    continue;
                }
                _model.NTPs_adj.Add(new TNTP_adj
                {
                    NTPEnableDisable = new TNTPEnableDisable(),
                    NTP_multicast = new IpAddress2(new byte[4]),
                    MAC_multicast = new MAC_adr(new byte[6]),
                    NTP_server = new IpAddress2(new byte[4])
                });
            }
        }

        public virtual void InitAddressingTi()
        {
            _model.convert_table_TI = Defaults.convert_table_TI;
        }

        public virtual void InitAddressingTs()
        {
            _model.convert_table_TC = Defaults.convert_table_TC;
        }

        public virtual void InitAddressingTsOprosa()
        {
            _model.convert_table_TC_opr = Defaults.convert_table_TC_opr;
        }

        public virtual void InitAddressingTu()
        {
            _model.convert_table_TU = Defaults.convert_table_TU;
        }

        public virtual void InitGroupTiParameters()
        {
            _model.groupTI_parameters = Defaults.groupTI_parameters;
        }

        public virtual void InitGroupTsParameters()
        {
            _model.groupTC_parameters = Defaults.groupTC_parameters;
        }

        public virtual void InitGroups()
        {
            _model.Group_descriptor = Defaults.Group_descriptor;
            // From version 5 a group also packs two more TI channels (frame types and channel
            // mask), which the V2 default lacks: they start with no frame types and no channels.
            foreach (var group in _model.Group_descriptor)
            {
                group.chanel_TI = Enumerable.Range(0, 2).Select(i => new Tchanel_TI { TiList = new List<byte>(new byte[5]), mask = new List<byte>(new byte[16]) }).ToList();
            }
        }

        /// <summary>
        /// The AVR scenario starts without groups, signals or commands.
        /// </summary>
        public virtual void InitAvr()
        {
            _model.AVR_adj = new TAVR
            {
                mask = Enumerable.Repeat((byte)0, 16).ToList(),
                TC_svn = new AvrTcSettings(),
                TC_shvn_a = new AvrTcSettings(),
                TC_shvn_b = new AvrTcSettings(),
                TC_avr_not_ready = new AvrTcSettings(),
                TC_oc = new AvrTcSettings(),
                TU_svn_otkl = new AvrTuSettings(),
                TU_shvn_a_vkl = new AvrTuSettings(),
                TU_shvn_b_vkl = new AvrTuSettings(),
                TU_oc_vkl = new AvrTuSettings(),
                TU_oc_otkl = new AvrTuSettings()
            };
        }
    }
}
