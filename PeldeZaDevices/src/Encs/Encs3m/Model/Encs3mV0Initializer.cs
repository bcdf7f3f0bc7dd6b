/*
 * Builds a default V0 settings model. Init creates a new model in _model first, because every
 * later step writes into it; each Init step then fills one part. All steps are virtual, so a
 * subclass can replace single steps and keep the others.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    public class Encs3mV0Initializer : Encs3mInitializer
    {
        public override Encs3mModel Init()
        {
            _model = new Encs3mModel();

            InitInfo();
            InitMyIP();
            InitGlobalEnableDisable();
            InitPassword();
            InitInfoString();
            InitNetBios();
            InitGlobal104();
            InitTuWaitRingModem();
            InitEphemeralPorts();

            InitChannels();
            InitUarts();
            InitCommonAskTime();
            InitDevices();

            InitAddressingTI();
            InitAddressingTS();

            return _model;
        }

        /// <summary>
        /// The date comes from DateTime.Now, so two default models created at different times
        /// differ in their date.
        /// </summary>
        public virtual void InitInfo()
        {
            _model.deviceInfo = new DeviceInfo(
                new DeviceVersion(3, 9, 4, 0),
                new DeviceDate(DateTime.Now)
            );

            _model.deviceInformation = new DeviceInformation(new DeviceVersion(3, 9, 4, 0));
        }

        public virtual void InitMyIP()
        {
            // Two addresses are set, matching the two NetBIOS names and the paired ...1 and ...2
            // flags in EnableDisable.
            _model.MyIP = new List<IpAddress2>();
            _model.MyIP.Add(new IpAddress2(new byte[] { 172, 17, 0, 73 }));
            _model.MyIP.Add(new IpAddress2(new byte[] { 172, 17, 0, 74 }));
        }

        public virtual void InitGlobalEnableDisable()
        {
            _model.EnableDisable = new TGlobalEnableDisable();
            _model.EnableDisable.select_GPS_104 = 0;
            _model.EnableDisable.IP_ENABLE_DHCP1 = false;
            _model.EnableDisable.IP_ENABLE_NBNS1 = false;
            _model.EnableDisable.IP_DEFAULT_NAME1 = false;
            _model.EnableDisable.IP_ENABLE_DHCP2 = false;
            _model.EnableDisable.IP_ENABLE_NBNS2 = false;
            _model.EnableDisable.IP_DEFAULT_NAME2 = false;
        }

        public virtual void InitPassword()
        {
            _model.password = "admin";
        }

        public virtual void InitInfoString()
        {
            _model.info_string = Properties.OEM.Encs3m;
        }

        public virtual void InitNetBios()
        {
            _model.nb_name_lan = new List<string>();
            // Each name is the OEM device string with a fixed suffix, for example
            // "<OEM>-101_LAN1".
            _model.nb_name_lan.Add(Properties.OEM.Encs3m + "-101_LAN1");
            _model.nb_name_lan.Add(Properties.OEM.Encs3m + "-101_LAN2");
        }

        public virtual void InitGlobal104()
        {
            // The Ethernet and GPRS settings are separate objects with identical values, so
            // editing one does not change the other.
            _model.global_104eth = new Global104Settings();
            _model.global_104eth.k = 12;
            _model.global_104eth.w = 1;
            _model.global_104eth.T1 = 15;
            _model.global_104eth.T2 = 8;
            _model.global_104eth.T3 = 20;

            _model.global_104gprs = new Global104Settings();
            _model.global_104gprs.k = 12;
            _model.global_104gprs.w = 1;
            _model.global_104gprs.T1 = 15;
            _model.global_104gprs.T2 = 8;
            _model.global_104gprs.T3 = 20;
        }

        public virtual void InitTuWaitRingModem()
        {
            _model.TU_wait_ring_modem = 254;
        }

        public virtual void InitEphemeralPorts()
        {
            _model.EPHEMERAL_PORT_START = 49152;
            _model.EPHEMERAL_PORT_END = 65535;
        }

        public virtual void InitChannels()
        {
            _model.head_chanels = new List<Thead_chanel>();
            // Channel i gets 172.17.0.(166+i), for example i=0 gives .166 and i=3 gives .169.
            // Channel 4 is then overwritten with 255.255.255.255. Select_eth_port is 0 for
            // channels 0 to 9 and 1 from channel 10 on.
            for (var i = 0; i < Encs3mConstants.channel_number; i ++)
            {
                var head_chanel = new Thead_chanel();
                head_chanel.IP = new IpAddress2(new byte[] {172, 17, 0, (byte) (166 + i)});
                if (i == 4)
                {
                    head_chanel.IP = new IpAddress2(new byte[] { 255, 255, 255, 255 });
                }

                head_chanel.chanel_address = 1;
                head_chanel.port = 2404;
                head_chanel.start_adress_TC = 8192;
                head_chanel.start_adress_TI = 1;

                head_chanel.enable = new TEnableDisable();
                head_chanel.enable.disable_socket = false;
                head_chanel.enable.active_socket = 1;
                head_chanel.enable.Select_eth_port = (byte)(i >= 10? 1 : 0);
                head_chanel.enable.overwrite_default_port = false;
                head_chanel.enable.enable_TU = true;
                head_chanel.enable.enable_synh_time = true;
                head_chanel.enable.enable_programming = true;
                head_chanel.enable.enable_sverhadaptive = true;
                head_chanel.enable.IV = true;
                head_chanel.enable.NT = true;

                head_chanel.enable.Disable_background_TC = false;
                head_chanel.enable.Disable_background_TI = false;
                head_chanel.enable.Enable_compress_tx_algoritm = false;

                _model.head_chanels.Add(head_chanel);
            }
        }

        public virtual void InitUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            for (var i = 0; i < Encs3mConstants.uart_rom_count; i ++)
            {
                var config = new TXR16L788_config();
                // V0 stores 192 here, while the V1 override stores 19200 in the same field.
                config.baudrate = 192;
                config.RS485_delay = 3;
                config.RxTRG = 5;
                config.option = new TXR16L788_config_option();
                config.option.even_parity = true;
                config.option.parity_enable = true;
                config.option.send_synh_on_port = false;
                _model.uart_roms.Add(config);
            }
        }

        public virtual void InitCommonAskTime()
        {
            _model.common_ask_time = 120;
        }

        public virtual void InitDevices()
        {
            _model.heading_devices = new List<Theading_device>();
            // Always 12 entries, a fixed count rather than a constant. Port is i/2, so each port 0
            // to 5 gets two devices. Address is 2 only on port 1 (i=2 and 3) and 1 elsewhere. The
            // IP is 192.168.0.(i+1), from .1 to .12.
            for (var i = 0; i < 12; i ++)
            {
                var head = new Theading_device();
                head.port = new TDevice();
                head.port.port = (byte)(i / 2);
                head.port.timeout_after_receive = 2;
                head.port.disable_opros = false;
                head.port.enable101 = true;
                head.port.blockDataStructure = 1;
                head.address_device = (byte)(i / 2 == 1 ? 2 : 1);
                head.name_device = 0;
                head.TC_start_adr = 1;
                head.TI_start_adr = 8;
                head.TU_start_adr = 4096;
                head.num_TC = 8;
                head.num_TI = 8;
                head.num_TU = 8;
                head.IP = new IpAddress2(new byte[] { 192, 168, 0, (byte) (i + 1) });
                _model.heading_devices.Add(head);
            }
        }

        public virtual void InitAddressingTI()
        {
            _model.convert_table_TI = new Tconvert_table();
            _model.convert_table_TI.convert_adress_mask = new ObservableCollection<Tconvert_adress_mask>();
            // Identity mapping: entry i holds address i with mask 0xffff. Indices up to 8191 fit
            // in ushort.
            for (var i = 0; i < 8192; i ++)
            {
                var item = new Tconvert_adress_mask();
                item.adress = (ushort)i;
                item.mask = 0xffff;
                _model.convert_table_TI.convert_adress_mask.Add(item);
            }
        }

        public virtual void InitAddressingTS()
        {
            _model.convert_table_TC = new Tconvert_table();
            _model.convert_table_TC.convert_adress_mask = new ObservableCollection<Tconvert_adress_mask>();
            // Same identity layout as the TI table, but with 4096 entries.
            for (var i = 0; i < 4096; i ++)
            {
                var item = new Tconvert_adress_mask();
                item.adress = (ushort)i;
                item.mask = 0xffff;
                _model.convert_table_TC.convert_adress_mask.Add(item);
            }
        }
    }
}
