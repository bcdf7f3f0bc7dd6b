/*
 * Builds a fresh BkvModel filled with default configuration values, extending the inherited
 * initializer with serial ports and IEC 104 device lists. Init creates the model in the shared
 * _model field and then runs each Init step in a fixed sequence, each step writing its own section
 * of that model. Because every step writes into _model, calling a step on its own before Init has
 * created the model depends on whatever the base class left there. InitDevices chains the
 * inherited UART device setup with the new IEC 104 device list.
 */
using System;
using System.Collections.Generic;

namespace PeldeZa.Devices.Bkv.Model
{
    public class BkvV1Initializer : BkvV0Initializer
    {
        public override void InitInfo()
        {
            // The date is taken from the local clock when this runs, so each Init call stamps a
            // different time, while both info objects carry the same version 28.0.2.1.
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(28u, 0u, 2u, 1u), new DeviceDate(DateTime.Now));
            _model.deviceInformation = new DeviceInformation(new DeviceVersion(28u, 0u, 2u, 1u));
        }

        public override void InitGlobalEnableDisable()
        {
            // A new object replaces any earlier one, so flags not assigned below keep their type
            // defaults.
            _model.GlobalEnableDisable = new TGlobalEnableDisable();
            _model.GlobalEnableDisable.IP_ENABLE_DHCP1 = false;
            _model.GlobalEnableDisable.IP_ENABLE_NBNS1 = true;
            _model.GlobalEnableDisable.IP_DEFAULT_NAME1 = true;
            _model.GlobalEnableDisable.IP_ENABLE_DHCP2 = false;
            _model.GlobalEnableDisable.IP_ENABLE_NBNS2 = true;
            _model.GlobalEnableDisable.IP_DEFAULT_NAME2 = true;
            _model.GlobalEnableDisable.IP_DEFAULT_NAME2 = true;
            _model.GlobalEnableDisable.synh_ft3_in_local_time = false;

        }
        public virtual void InitPorts()
        {
            _model.ports_config = new List<TPORT_config>();
            for (int i = 0; i < 3; i++)
            {
                TPORT_config port = new TPORT_config();
                port.option = new TPORT_config_option();
                port.NMEA_option = new TPORT_config_NMEA_option();
                port.interval_send_broadcast_synh101 = 10;
                port.interval_send_NMEA = 1;
                port.NMEA_option.RMC = true;
                // Of the three ports (indexes 0 to 2), only index 1 gets ZDA and
                // Send_NMEA_on_port; all three get RMC and the same intervals.
                if (i == 1)
                {
                    port.NMEA_option.ZDA = true;
                    port.option.Send_NMEA_on_port = true;
                }
                _model.ports_config.Add(port);
            }

        }
        public override void InitUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            for (int i = 0; i < 4; i++)
            {

                TXR16L788_config port = new TXR16L788_config();
                port.option = new TXR16L788_config_option();
                // Index 0 gets baudrate 96 without setting parity_enable, and indexes 1 to 3 get
                // 192 with parity enabled.
                if (i == 0)
                    port.baudrate = 96;
                else
                {
                    port.baudrate = 192;
                    port.option.parity_enable = true;
                }
                port.RS485_delay = 3;
                port.RxTRG = 5;
                // even_parity is set on all four UARTs, including index 0.
                port.option.even_parity = true;
                _model.uart_roms.Add(port);
            }
        }
	
        public override void InitDevices()
        {
            InitUartDevices();
            InitIec104Devices();
        }
        public virtual  void InitIec104Devices()
        {
            _model.heading_104_devices = new List<Theading_104_device>();
            // The loop runs once, so the list holds a single device.
            for (int i = 0; i < 1; i++)
            {
                Theading_104_device device = new Theading_104_device();
                device.option = new Theading_104_device_option();
                device.option.Use_VLAN = false;
                device.option.overwrite_default_tcpport = false;
                // The last address byte is i + 1, so the single device gets 192.168.0.1.
                device.address_device = 1; device.IP = new IpAddress2(new byte[] { 192, 168, 0, (byte)(i + 1) });
                device.tcp_port = 2405;
                device.Vlan = 1;
                _model.heading_104_devices.Add(device);
            }

        }
        public override  BkvModel Init() {
            // Replacing _model discards any model built by an earlier call, and each call returns
            // a new instance.
            _model = new BkvModel();
            InitInfo();
            InitMyIP();
            InitGlobalEnableDisable();
            InitPassword();
            InitNetBios();
            InitIrig();
            InitGlobal104();
            InitTimeZone();
            InitNtp();
            InitEphemeralPorts();
            InitPorts();
            InitChannels();
            InitUarts();
            InitDevices();
            return _model;
        }
    }
}
