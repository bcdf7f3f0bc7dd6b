using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Empty settings of version 1: every table at its firmware size (Encm3V5Constants), addresses
    /// unset, one TS and one TI group. Parse(viewModel, initializer) starts from this model and
    /// overwrites what the view model holds; later versions override single steps.
    /// </summary>
    public class Encm3V5v01Initializer : Encm3V5Initializer
    {
        /// <summary>
        /// Версия, для размеров таблиц
        /// </summary>
        protected virtual Encm3V5Version Version => Encm3V5Version.V01;

        public override Encm3V5Model Init()
        {
            _model = new Encm3V5Model();
            // GPRS comes before the version's list of steps, which does not name it (v02 on).
            InitGprs();
            InitList();
            // The TU channel masks (written from V19) stand beside the TU table, which the v03
            // list lays out anew without them.
            if (_model.TU_ON_chanels_mask == null)
                InitTuChannelMasks();
            InitIec61850();
            return _model;
        }

        /// <summary>
        /// МЭК 61850 без имен, модели, наборов данных, отчетов и GoCB (a hardware 6 image writes it)
        /// </summary>
        public virtual void InitIec61850()
        {
            _model.Iec61850 = new TIec61850Settings
            {
                Standart = new TIec61850SettingsStandart(),
                Common = new TIec61850SettingsCommon { IedName = string.Empty, ApName = string.Empty },
                Mms = new TIec61850SettingsMms { AP_Title = string.Empty },
                Model = new TIec61850SettingsModel { ModelHeap = new List<byte>(), Ld_Settings = new List<TIec61850Model_LogicalDevice>() },
                DataSets = new List<TIec61850SettingsDataSet>(),
                Reports = new List<TIec61850SettingsReport>(),
                GoosePublishers = new TIec61850SettingsGooosePublishers { GoCBs = new List<TIec61850SettingsGooosePublisher>() },
                Heap = new List<byte>(),
            };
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
            InitReserveAddressing();
            InitGroupTiParameters();
            InitGroupTsParameters();
            InitGroups();
            InitAvr();
            InitKoeff();
        }

        protected static List<byte> Bytes(int count, byte value = 0)
        {
            return Enumerable.Repeat(value, count).ToList();
        }

        /// <summary>
        /// Версия и идентификатор устройства (ЭНКМ-3 v5, аппаратная версия 5)
        /// </summary>
        public virtual void InitInfo()
        {
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(6, 1, 0, (uint)Version), 0xF427EC35);
        }

        public virtual void InitInfoString()
        {
            _model.info_string = string.Empty;
        }

        public virtual void InitMyIP()
        {
            _model.MyIP = new List<IpAddress2>();
            for (int i = 0; i < Encm3V5Constants.MyIP_count; i++)
                _model.MyIP.Add(new IpAddress2 { IPstring = "192.168.0.10" });
        }

        public virtual void InitGlobalEnableDisable()
        {
            _model.EnableDisable = new TGlobalEnableDisable();
        }

        public virtual void InitPassword()
        {
            _model.password = "admin";
        }

        /// <summary>
        /// GPRS: без команд, ответов и сообщений, пинг выключен
        /// </summary>
        public virtual void InitGprs()
        {
            _model.gprs_settings = new TROM_gprs_settings
            {
                csd_gprs = new Tcsd_gprs(),
                string_of_location = string.Empty,
                user_name_string = string.Empty,
                password_string = string.Empty,
                APN = string.Empty,
                Ping = new TPing { PING_adr = new IpAddress2 { IPstring = "0.0.0.0" } },
                programming_Wismo = new Tprogramming_Wismo(),
                Answers = new ObservableCollection<TAnswer>(),
                Commands = new ObservableCollection<TCommand>(),
                Messages = new ObservableCollection<TMessage>(),
            };
        }

        public virtual void InitEthernet()
        {
            _model.ethernet_define = new List<Tethernet_define>();
            for (int i = 0; i < Encm3V5Constants.MyIP_count; i++)
            {
                _model.ethernet_define.Add(new Tethernet_define
                {
                    nb_name_lan = string.Empty,
                    SubnetMask = new IpAddress2 { IPstring = "255.255.255.0" },
                    GatewayIP = new IpAddress2 { IPstring = "0.0.0.0" }
                });
            }
        }

        public virtual void InitRoutingTable()
        {
            _model.Routing_Table = new List<TRouting_Table>();
        }

        /// <summary>
        /// Параметры МЭК 104 по умолчанию: k 12, w 8, t1 15 с, t2 10 с, t3 20 с
        /// </summary>
        public virtual void InitGlobal104()
        {
            _model.global_104eth = new Tglobal_104 { k = 12, w = 8, T1 = 15, T2 = 10, T3 = 20 };
            _model.global_104gprs = new Tglobal_104 { k = 12, w = 8, T1 = 15, T2 = 10, T3 = 20 };
        }

        public virtual void InitTuWaitRingModem()
        {
            _model.TU_wait_ring_modem = 0;
        }

        public virtual void InitEphemeralPorts()
        {
            _model.EPHEMERAL_PORT_START = 49152;
            _model.EPHEMERAL_PORT_END = 65535;
        }

        /// <summary>
        /// Каналы: все выключены, IEC 104 на порту 2404
        /// </summary>
        public virtual void InitChannels()
        {
            _model.head_chanels = new List<Thead_chanel>();
            for (int i = 0; i < Encm3V5Constants.channel_number; i++)
            {
                _model.head_chanels.Add(new Thead_chanel
                {
                    IP = new IpAddress2 { IPstring = "0.0.0.0" },
                    port = 2404,
                    chanel_tuning = new Tlink_tuning { tuning = new Ttuning() },
                    sms_number = string.Empty,
                    enable = new TEnableDisable { disable_chanel = 1 },
                    SmsLegendFirstGroupTs = string.Empty,
                    SmsLegendSecondGroupTs = string.Empty,
                });
            }
        }

        /// <summary>
        /// Последовательные порты: 9600 бит/с, без четности
        /// </summary>
        public virtual void InitUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            for (int i = 0; i < Encm3V5Constants.uart_rom_count; i++)
                _model.uart_roms.Add(new TXR16L788_config { baudrate = 9600, option = new TXR16L788_config_option() });
        }

        public virtual void InitUdpPort()
        {
            _model.Port_udp = new List<TPORT_udp>();
            for (int i = 0; i < Encm3V5Constants.port_udp_number; i++)
                _model.Port_udp.Add(new TPORT_udp { tuning = new Ttuning() });
        }

        public virtual void InitCommonAskTime()
        {
            _model.common_ask_time = 0;
        }

        public virtual void InitDevices()
        {
            _model.heading_devices = new List<Theading_device>();
        }

        /// <summary>
        /// Группа ТС опроса: два периодических набора, маски по каналам
        /// </summary>
        public virtual void InitTsOprosDescripter()
        {
            _model.TC_opr_descriptor = new TTC_opr_descriptor
            {
                periodic_algoritm = new List<Tperiodic_algoritm>(),
                mask_adaptive = Bytes(Encm3V5Constants.channel_number),
                mask100 = Bytes(Encm3V5Constants.channel_number),
            };
            for (int i = 0; i < Encm3V5Constants.periodic_group_algoritm; i++)
                _model.TC_opr_descriptor.periodic_algoritm.Add(new Tperiodic_algoritm { mask = Bytes(Encm3V5Constants.channel_number) });
        }

        public virtual void InitNtp()
        {
            _model.NTPs_adj = new List<TNTP_adj>();
        }

        protected static Tconvert_table ConvertTable(int count)
        {
            var table = new Tconvert_table();
            for (int i = 0; i < count; i++)
                table.convert_adress_mask.Add(new Tconvert_adress_mask());
            return table;
        }

        public virtual void InitAddressingTi()
        {
            _model.convert_table_TI = ConvertTable(Encm3V5Constants.max_TI_parameters);
        }

        public virtual void InitAddressingTs()
        {
            _model.convert_table_TC = ConvertTable(Encm3V5Constants.max_TC_parameters);
            // Multi-bit TS table of the later layouts: empty, written as unused entries.
            _model.convert_table_TC_V13 = new Tconvert_table_TC();
        }

        public virtual void InitAddressingTsOprosa()
        {
            _model.convert_table_TC_opr = ConvertTable(Encm3V5Constants.max_TC_opr_parameters);
        }

        /// <summary>
        /// Таблица ТУ: адреса по порядку
        /// </summary>
        public virtual void InitAddressingTu()
        {
            _model.convert_table_TU = new Tconvert_table_TU { convert_adress_TU = new List<Tconvert_adress_TU>() };
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
                _model.convert_table_TU.convert_adress_TU.Add(new Tconvert_adress_TU { lokal_adr = (ushort)i, adress_TU = (ushort)i });
            InitTuChannelMasks();
        }

        public virtual void InitTuChannelMasks()
        {
            _model.TU_ON_chanels_mask = new List<List<byte>>();
            _model.TU_OFF_chanels_mask = new List<List<byte>>();
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
            {
                _model.TU_ON_chanels_mask.Add(Bytes(Encm3V5Constants.channel_number));
                _model.TU_OFF_chanels_mask.Add(Bytes(Encm3V5Constants.channel_number));
            }
        }

        /// <summary>
        /// Резервные адреса: ТС и ТИ 0, ТС опроса 0xFFFF
        /// </summary>
        public virtual void InitReserveAddressing()
        {
            _model.convert_adress_table = new Tconvert_adress_table
            {
                reserv_adress_TC = Enumerable.Repeat((ushort)0, Encm3V5Constants.max_TC_parameters).ToList(),
                reserv_adress_TI = Enumerable.Repeat((ushort)0, Encm3V5Constants.max_TI_parameters).ToList(),
                reserv_adress_TC_opr = Enumerable.Repeat((ushort)0xFFFF, Encm3V5Constants.max_TC_opr_parameters).ToList(),
            };
            InitReserveAddressingTu();
        }

        public virtual void InitReserveAddressingTu()
        {
            if (_model.convert_adress_table == null)
                _model.convert_adress_table = new Tconvert_adress_table();
            _model.convert_adress_table.reserv_convert_adress_TU = new Tconvert_table_TU { convert_adress_TU = new List<Tconvert_adress_TU>() };
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
                _model.convert_adress_table.reserv_convert_adress_TU.convert_adress_TU.Add(new Tconvert_adress_TU { lokal_adr = 0, adress_TU = 0xFFFF });
        }

        public virtual void InitGroupTiParameters()
        {
            _model.groupTI_parameters = Bytes(Encm3V5Constants.max_TI_parameters);
        }

        public virtual void InitGroupTsParameters()
        {
            _model.groupTC_parameters = Bytes(Encm3V5Constants.max_TC_parameters);
        }

        /// <summary>
        /// Группа: алгоритмы и маски по всем каналам
        /// </summary>
        protected virtual TGroup_descriptor NewGroup(byte type, string name)
        {
            int channels = Encm3V5Constants.channel_number;
            var group = new TGroup_descriptor
            {
                type = type,
                string_group_descriptor = name,
                adaptive_algoritm = new List<Tadaptive_algoritm>(),
                periodic_algoritm = new List<Tperiodic_algoritm>(),
                chanel_TI = new List<Tchanel_TI>(),
                TI = Bytes(channels),
                mask_background = Bytes(channels),
                mask100 = Bytes(channels),
                mask101 = Bytes(channels),
                K = 1,
            };
            for (int i = 0; i < Encm3V5Constants.adaptive_group_algoritm; i++)
                group.adaptive_algoritm.Add(new Tadaptive_algoritm { mask = Bytes(channels) });
            for (int i = 0; i < Encm3V5Constants.periodic_group_algoritm; i++)
                group.periodic_algoritm.Add(new Tperiodic_algoritm { mask = Bytes(channels) });
            for (int i = 0; i < Encm3V5Constants.group_channel_TI_count(Version); i++)
                group.chanel_TI.Add(new Tchanel_TI { TI = Bytes(channels), mask = Bytes(channels) });
            return group;
        }

        /// <summary>
        /// Одна группа ТС (тип 0) и одна группа ТИ (тип 2, масштабированные)
        /// </summary>
        public virtual void InitGroups()
        {
            _model.Group_descriptor = new List<TGroup_descriptor>
            {
                NewGroup(0, "TS"),
                NewGroup(2, "TI"),
            };
        }

        public virtual void InitAvr()
        {
            _model.AVR_adj = new TAVR
            {
                mask = Bytes(Encm3V5Constants.channel_number),
                TC_svn = new TTC_avr(),
                TC_shvn_a = new TTC_avr(),
                TC_shvn_b = new TTC_avr(),
                TC_avr_not_ready = new TTC_avr(),
                TC_oc = new TTC_avr(),
                TU_svn_otkl = new TTU_avr(),
                TU_shvn_a_vkl = new TTU_avr(),
                TU_shvn_b_vkl = new TTU_avr(),
                TU_oc_vkl = new TTU_avr(),
                TU_oc_otkl = new TTU_avr(),
            };
        }

        /// <summary>
        /// Коэффициенты: все ТИ на коэффициенте 0, равном 1
        /// </summary>
        public virtual void InitKoeff()
        {
            _model.indexKoeff_TI_parameters = Bytes(Encm3V5Constants.max_TI_parameters);
            _model.Koeff = Enumerable.Repeat(1f, Encm3V5Constants.koeffCount).ToList();
        }
    }
}
