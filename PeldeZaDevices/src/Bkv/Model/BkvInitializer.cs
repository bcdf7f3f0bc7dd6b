/*
 * Builds a default BkvModel that the serializer's Pack steps can write out. The base
 * BkvInitializer returns null. BkvV0Initializer.Init creates a new model in the _model field, runs
 * one Init step per group of model fields, and returns the model. Every step writes to that shared
 * field, so the steps only work when called through Init or after _model is set. Lists shorter
 * than the image's slot counts are left to the Pack methods to pad.
 */
using System;
using System.Collections.Generic;
using NtpSettings = PeldeZa.Devices.Bkv.Model.TNtp;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Bkv.Model
{
    /// <summary>
    /// The base Init returns null. A derived initializer supplies the model.
    /// </summary>
    public class BkvInitializer
    {
        public virtual BkvModel Init()
        {
            return null;
        }
    }
    /// <summary>
    /// Builds the default model for firmware version 28. The serializers pad the lists it leaves
    /// shorter than the image slots.
    /// </summary>
    public class BkvV0Initializer : BkvInitializer
    {
        protected BkvModel _model;

        /// <summary>
        /// Both deviceInfo and deviceInformation carry version 28. Only deviceInfo is packed into
        /// the image. deviceInformation gives InitNtp its slot count.
        /// </summary>
        public virtual void InitInfo()
        {
            // The date is stamped from the local clock when the default is built.
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(28, 0, 0, 0), new DeviceDate(DateTime.Now));
            _model.deviceInformation = new DeviceInformation(new DeviceVersion(28, 0, 0, 0));
        }
        public virtual void InitMyIP()
        {
            _model.MyIP = new List<IpAddress2>();
            // Only the first address slot is set. PackMyIp writes the rest as 0xFF.
            _model.MyIP.Add(new IpAddress2(new byte[] { 192, 168, 0, 10 }));
        }
        public virtual void InitGlobalEnableDisable()
        {
            _model.GlobalEnableDisable = new TGlobalEnableDisable();
            // If select_GPS_104 stays zero, PackGlobalEnableDisable packs these values as bits 2,
            // 3, 5 and 6 set: 4 + 8 + 32 + 64 = 108.
            _model.GlobalEnableDisable.IP_ENABLE_DHCP1 = false;
            _model.GlobalEnableDisable.IP_ENABLE_NBNS1 = true;
            _model.GlobalEnableDisable.IP_DEFAULT_NAME1 = true;
            _model.GlobalEnableDisable.IP_ENABLE_DHCP2 = false;
            _model.GlobalEnableDisable.IP_ENABLE_NBNS2 = true;
            _model.GlobalEnableDisable.IP_DEFAULT_NAME2 = true;
            _model.GlobalEnableDisable.Send_FT3_synh_on_port1 = false;
            _model.GlobalEnableDisable.Send_FT3_synh_on_port2 = false;
            _model.GlobalEnableDisable.Send_101_broadcast_synh_on_port1 = false;
            _model.GlobalEnableDisable.broadcast_232_on_port1 = 0;
            _model.GlobalEnableDisable.Send_101_broadcast_synh_on_port2 = false;
            _model.GlobalEnableDisable.broadcast_232_on_port2 = 0;
            _model.GlobalEnableDisable.synh_ft3_in_local_time = false;
        }
        public virtual void InitPassword()
        {
            // Five characters, under the 31-byte limit, so PackPassword writes length 5 and pads
            // the field with zeros.
            _model.password = "admin";
        }
        public virtual void InitInfoString()
        {
            // PackInfoString keeps at most length_of_info bytes of this string in code page 1251
            // and pads the rest of the field with zeros.
            _model.info_string = OEM.Bradalia2;
        }
        public virtual void InitNetBios()
        {
            _model.nb_name_lan = new List<string>();
            _model.nb_name_lan.Add("BKV_LAN");
        }
        public virtual void InitIrig()
        {
            _model.shift_IRIGa_from_gps_PPS = 0;
            _model.shift_CPU_PPS_from_gps_PPS = 0;
            _model.length_of_CPU_GPS = 100000;
            _model.CPU_PPS_inverse = 0;
            _model.TAI_UTC_offset = 37;
        }
        public virtual void InitGlobal104()
        {
            // WindowSize and AckWindow are single bytes and the three timeouts are ushorts.
            // PackGlobal104 writes them in this order, followed by 2 filler bytes.
            _model.global_104eth = new Global104Config();
            _model.global_104eth.WindowSize = 12;
            _model.global_104eth.AckWindow = 2;
            _model.global_104eth.ApduTimeout = 15;
            _model.global_104eth.AckTimeout = 8;
            _model.global_104eth.TestFrameTimeout = 20;
        }
        public virtual void InitTimeZone()
        {
            // Stored as an int32, and PackTimeZone writes it with BitConverter.
            _model.time_zone = 3;
        }
        public virtual void InitNtp()
        {
            _model.Ntp = new List<TNtp>();
            // The slot count comes from deviceInformation, so InitInfo must run before this.
            for (int i = 0; i < BkvConstants.MyIP_count((BkvVersion)(int)_model.deviceInformation.firmwareVersion.ver_proshivka); ++i)
            {
                // Every address and MAC object is created here. PackNtpItem calls GetBytes on all
                // four, so none of them is left null.
                var ntp = new TNtp();
                ntp.NtpEnableDisable = new TNtpEnableDisable();
                ntp.NTP_multicast = new IpAddress2();
                ntp.MAC_multicast = new MAC_adr();
                ntp.NTP_anycast = new IpAddress2();
                ntp.MAC_anycast = new MAC_adr();
                _model.Ntp.Add(ntp);
            }
        }
        public virtual void InitEphemeralPorts()
        {
            // 49152 to 65535 is the IANA dynamic port range.
            _model.EPHEMERAL_PORT_START = 49152;
            _model.EPHEMERAL_PORT_END = 65535;
        }
        public virtual void InitIntervalSynhIec101Broadcast()
        {
            // Exactly two entries. That is the count PackIntervalsSynch101 indexes, and it throws
            // with fewer.
            _model.interval_send_broadcast_synh101 = new List<ushort>();
            _model.interval_send_broadcast_synh101.Add(10);
            _model.interval_send_broadcast_synh101.Add(10);
        }
        public virtual void InitChannels()
        {
            _model.head_chanels = new List<Thead_chanel>();
            // The loop count is the literal 4. PackChannels loops up to
            // BkvConstants.channels_number, pads any slot past this list with 0xFF, and does not
            // write entries past that count.
            for (int i = 0; i < 4; ++i)
            {
                var head_chanel = new Thead_chanel();
                if (i == 0)
                    head_chanel.IP = new IpAddress2(new byte[] { 172, 17, 0, 212 });
                if (i == 1)
                    head_chanel.IP = new IpAddress2(new byte[] { 172, 17, 0, 211 });
                if (i == 2)
                    head_chanel.IP = new IpAddress2(new byte[] { 172, 17, 0, 128 });
                // The fourth channel is set to the limited broadcast address.
                if (i == 3)
                    head_chanel.IP = new IpAddress2(new byte[] { 255, 255, 255, 255 });
                // 2404 is the IEC 104 TCP port.
                head_chanel.port = 2404;
                head_chanel.chanel_address = 1;

                head_chanel.enable = new TEnableDisable();
                head_chanel.enable.disable_socket = false;
                // With every flag false or zero, PackChannels packs each channel's flag word as 0.
                head_chanel.enable.select_protocol = 0;
                head_chanel.enable.Select_eth_port = 0;
                head_chanel.enable.overwrite_default_port = false;

                _model.head_chanels.Add(head_chanel);
            }
        }
        public virtual void InitUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            for (int i = 0; i < 3; ++i)
            {
                var uart_config = new TXR16L788_config();

                // Values are kept as stored, with no scaling here. PackUarts writes them as
                // ushorts.
                if (i == 0)
                    uart_config.baudrate = 96;
                else
                    uart_config.baudrate = 192;
                uart_config.RS485_delay = 3; //0..150 x 20btu
                uart_config.RxTRG = 5; //default 4               
                _model.uart_roms.Add(uart_config);
            }
        }
        public virtual void InitDevices()
        {
            // Devices are built through a separate virtual method, so a derived initializer can
            // replace the device list without changing Init.
            InitUartDevices();
        }
        public virtual void InitUartDevices()
        {
            _model.heading_devices = new List<Theading_device>();
            // Six devices on port 0 with addresses 0 to 5. The other 26 of the 32 slots are
            // written as 0xFF.
            for (int i = 0; i < 6; ++i)
            {
                var device = new Theading_device();
                device.port = new TDevice();
                device.port.port = 0;//0..3 com1, com2, rs485, see
                // For each device, PackDevices packs port 0 and timeout 2 as 0 + (2 << 4) = 32,
                // with no other bits set. The address, 0 to 5, follows as the second word.
                device.port.timeout_after_receive = 2;//0..15 x25ms
                device.port.disable_opros = false;//разрешить опрос или нет
                device.port.blockDataStructure = 0;//появилась в 26 версии, если когда-то ставил 1, то в онлчтайм принимается без структуру
                device.port.local_time = false;
                device.address_device = (ushort)i;
                _model.heading_devices.Add(device);
            }
        }

        /// <summary>
        /// The order matters: InitInfo must come before InitNtp, which reads deviceInformation.
        /// </summary>
        public override BkvModel Init()
        {
            // Each call builds a new model, so a model returned earlier is not changed by a later
            // call. _model always refers to the most recent one.
            _model = new BkvModel();

            InitInfo();
            InitMyIP();
            InitGlobalEnableDisable();
            InitPassword();
            InitNetBios();
            InitInfoString();
            InitIrig();
            InitGlobal104();
            InitTimeZone();
            InitNtp();
            InitEphemeralPorts();
            InitIntervalSynhIec101Broadcast();
            InitChannels();
            InitUarts();
            InitDevices();

            return _model;
        }
    }
}
