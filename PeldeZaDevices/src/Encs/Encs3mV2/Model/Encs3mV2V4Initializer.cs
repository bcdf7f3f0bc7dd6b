/*
 * Builds the default configuration model for this device subtype by filling the inherited _model
 * field step by step. It extends the V3 initializer. InitList runs the full set of initialization
 * steps, and only the steps redefined here differ from the base class: the device version and
 * date, the channel table, the two UDP ports and the per-device link tuning. The channel table is
 * built from one common template per entry, and a few entries, picked by index, override the
 * template's address, port, field lengths and protocol flags.
 */
using System;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V4Initializer : Encs3mV2V3Initializer
    {
        /// <summary>
        /// Last takes the same value as V5 (5), so it names the highest subtype defined here.
        /// </summary>
        public enum Encs3mV2V4SubType {
            V5 = 5,
            Last = V5
        }

        /// <summary>
        /// Calls every initialization step in a fixed sequence. Steps not overridden in this class
        /// run the inherited V3 code.
        /// </summary>
        public override void InitList()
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
        public override void InitInfo()
        {
            // Both version objects carry 3.10.5.4. Only deviceInfo also gets a date, taken from
            // the local clock at the moment the model is built.
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(3u, 10u, 5u, 4u), new DeviceDate(DateTime.Now));
            _model.deviceInformation = new DeviceInformation(new DeviceVersion(3u, 10u, 5u, 4u));
        }

        public override void InitChannels()
        {
            // Starts a new list each call, so any channels already in the model are dropped rather
            // than added to.
            _model.head_chanels = new List<Thead_chanel>();
            for (int i = 0; i < Encs3mV2Constants.channel_number; i++)
            {
                //16 каналов
                var head_chanel = new Thead_chanel();
                head_chanel.IP = new IpAddress2(new byte[] { 255, 255, 255, 255 });

                if ((i == 5))
                    head_chanel.IP = new IpAddress2(new byte[] { 0, 0, 0, 0 });
                // Every port starts at 2404 and some indexes override it. Index 1 gets 4000, index
                // 3 gets 502, index 4 gets 5000 and index 5 gets 0. Index 2 and all the rest keep
                // 2404.
                head_chanel.port = 2404;
                if ((i == 1))
                    head_chanel.port = 4000;

                if ((i == 3))
                    head_chanel.port = 502;
                if ((i == 4))
                    head_chanel.port = 5000;
                if ((i == 5))
                    head_chanel.port = 0;
                //chanel tuning
                head_chanel.chanel_tuning = new Tlink_tuning();
                head_chanel.chanel_tuning.address_device = 1;
                head_chanel.chanel_tuning.ASDU_address = 1;
                head_chanel.chanel_tuning.tuning = new Ttuning();
                // The default field lengths are 0 for the channel address and 1 each for the ASDU
                // address, the COT and the element address.
                head_chanel.chanel_tuning.tuning.Len_of_chanel_adress = 0;
                head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = 1;
                head_chanel.chanel_tuning.tuning.Len_of_COT = 1;
                head_chanel.chanel_tuning.tuning.Len_of_element_adress = 1;

                if ((i == 5))
                {
                    // For index 5, all four lengths end up as 0, matching its zero address and
                    // port.
                    head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = 0;
                    head_chanel.chanel_tuning.tuning.Len_of_COT = 0;
                    head_chanel.chanel_tuning.tuning.Len_of_element_adress = 0;
                }
                head_chanel.enable = new TEnableDisable();
                head_chanel.enable.enable_TU = 1;
                head_chanel.enable.enable_programming = 1;
                head_chanel.enable.enable_synh_time = 1;
                head_chanel.enable.enable_sverhadaptive = 1;
                head_chanel.enable.overwrite_default_port = 1;
                head_chanel.enable.active_socket = 0;
                head_chanel.enable.NT = 1;
                head_chanel.enable.IV = 1;
                head_chanel.enable.select_interface = 0x00;
                head_chanel.enable.select_protocol = 0x00;
                head_chanel.enable.disable_chanel = 0x00;
                head_chanel.enable.Select_port = 0x00;
                head_chanel.enable.Disable_background_TI = 1;
                head_chanel.enable.Disable_background_TC = 1;
                head_chanel.enable.Enable_compress_tx_algoritm = 0;
                head_chanel.enable.enable_adaptive_tc_oprosa = 0;
                head_chanel.enable.Disable_background_quality = 0;

                // The defaults are an AND mask of 0 and an OR mask of 1. Index 1 later clears the
                // OR mask to 0.
                head_chanel.enable.far_chanel_mask_AND = 0;
                head_chanel.enable.far_chanel_mask_OR = 1;

                head_chanel.enable.modbus_long_send = 0x0;
				
				head_chanel.enable.enable_direct_TU = 1;
				
				
                //domen
                head_chanel.start_adress_TI = 4000;
                head_chanel.start_adress_TC = 1000;
                head_chanel.start_adress_TC_oprosa = 30000;
                head_chanel.start_adress_TU = 5000;
                head_chanel.timeout_chanel = 20;
                _model.head_chanels.Add(head_chanel);
                if (i == 1)
                {
                    // Index 1 is the only channel with a protocol other than 0: it gets 2. It is
                    // also the only one with background TI and TC left enabled (flags set to 0).
                    head_chanel.enable.select_protocol = 0x00000002;
                    head_chanel.enable.Disable_background_TI = 0;
                    head_chanel.enable.Disable_background_TC = 0;
                    head_chanel.enable.far_chanel_mask_OR = 0;
                };
                if (i == 2)
                {
                    // Index 2 and index 3 both get port selector 1. Every other channel keeps 0.
                    head_chanel.enable.Select_port = 1;
                };
                if (i == 3)
                {
                    head_chanel.enable.Select_port = 1;
                };
                //domen2
                head_chanel.start_adress_TI = 4000;
                head_chanel.start_adress_TC = 1000;
                head_chanel.start_adress_TC_oprosa = 30000;
                head_chanel.start_adress_TU = 5000;
                head_chanel.timeout_chanel = 20;
            };
        }
        public override void InitUdpPort()
        {
            _model.Port_udp = new List<TPORT_udp>();
            // Creates exactly two UDP ports with identical settings.
            for (int i = 0; i < 2; i++)
            {
                TPORT_udp item = new TPORT_udp();
                // VLAN 2 is stored, but use_vlan is 0, so the VLAN is switched off by default.
                item.VLAN = 2;
                item.udp_remote_port_opros = 2404;
                item.udp_local_port_opros = 2404;
                item.use_vlan = 0;
                // These lengths (0, 1, 1, 1) are the same as the default channel tuning.
                item.tuning = new Ttuning();
                item.tuning.Len_of_chanel_adress = 0;
                item.tuning.Len_of_ASDU_adress = 1;
                item.tuning.Len_of_COT = 1;
                item.tuning.Len_of_element_adress = 1;
                _model.Port_udp.Add(item);
            }
        }
        /// <summary>
        /// Gives the device a link address and ASDU address of 1. All four field lengths are 0, the
        /// same as channel index 5.
        /// </summary>
        public override void InitDevicesLinkTuning(Theading_device heading_device)
        {
            heading_device.link_tuning = new Tlink_tuning();
            heading_device.link_tuning.address_device = 1;
            heading_device.link_tuning.ASDU_address = 1;
            heading_device.link_tuning.tuning = new Ttuning();
            heading_device.link_tuning.tuning.Len_of_chanel_adress = 0;
            heading_device.link_tuning.tuning.Len_of_ASDU_adress = 0;
            heading_device.link_tuning.tuning.Len_of_COT = 0;
            heading_device.link_tuning.tuning.Len_of_element_adress = 0;
        }
    }

}
