/*
 * Builds V1 defaults by reusing the V0 steps, with three changes: a different device version, a
 * UART baud rate stored as 19200, and a new UDP-port step. Init is written out in full rather than
 * calling the base, so InitUdpPort can run between the UART step and the common ask time step. As
 * in V0, _model must be created before any step runs.
 */
using System;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    public class Encs3mV1Initializer : Encs3mV0Initializer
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
            InitUdpPort();
            InitCommonAskTime();
            InitDevices();

            InitAddressingTI();
            InitAddressingTS();

            return _model;
        }

        /// <summary>
        /// Uses DeviceVersion(3, 9, 0, 1) where V0 uses (3, 9, 4, 0). The date again comes from
        /// DateTime.Now.
        /// </summary>
        public override void InitInfo()
        {
            _model.deviceInfo = new DeviceInfo(
                new DeviceVersion(3, 9, 0, 1),
                new DeviceDate(DateTime.Now)
            );

            _model.deviceInformation = new DeviceInformation(new DeviceVersion(3, 9, 0, 1));
        }

        public override void InitUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            for (var i = 0; i < Encs3mConstants.uart_rom_count; i ++)
            {
                var config = new TXR16L788_config();
                // The V0 step stores 192 in this field.
                config.baudrate = 19200;
                config.RS485_delay = 3;
                config.RxTRG = 5;
                config.option = new TXR16L788_config_option();
                config.option.even_parity = true;
                config.option.parity_enable = true;
                config.option.send_synh_on_port = false;
                _model.uart_roms.Add(config);
            }
        }

        /// <summary>
        /// Creates Encs3mConstants.port_udp_number entries, each with the all-0xFF broadcast MAC
        /// and a default-constructed IP_broadcast. VLAN is set to 2, but use_vlan is 0.
        /// </summary>
        public virtual void InitUdpPort()
        {
            _model.Port_udp = new List<TPORT_udp>();
            for (var i = 0; i < Encs3mConstants.port_udp_number; i ++)
            {
                var config = new TPORT_udp();
                config.MAC_broadcast = new MAC_adr(new byte[] { 255, 255, 255, 255, 255, 255 });
                config.VLAN = 2;
                config.IP_broadcast = new IpAddress2();
                config.udp_remote_port_opros = 0;
                config.udp_local_port_opros = 0;
                config.use_vlan = 0;
                config.send_synh_on_port = 1;
                _model.Port_udp.Add(config);
            }
        }
    }
}
