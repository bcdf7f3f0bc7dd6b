/*
 * Copies the device configuration model into the view model for UDP ports, SNTP servers,
 * communication channels, the client port range and the device description. Each entry point
 * either rebuilds its view-model container or keeps it and empties it, depending on the shared
 * reCreate flag. It then walks the model's arrays and fills new view objects. Channel mapping runs
 * through ModelToVModelChannelMain, which calls one small virtual method per group of fields, so a
 * derived parser can override one group on its own. Channel-to-group settings are written only for
 * groups already present in _viewModel.GroupsSettings.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public partial class Encm3V5v01Parser : Encm3V5Parser
    {
        /// <summary>
        /// Tuning flags are integers in the model, and Convert.ToBoolean turns any non-zero value
        /// into true, so 0 gives false while 1 or 2 both give true.
        /// </summary>
        public virtual void ModelToVModelUdpPortTuning(UdpPort udpPort, TPORT_udp udp)
        {
            udpPort.LenChannelAddress = Convert.ToBoolean(udp.tuning.Len_of_chanel_adress);
            udpPort.LenAsduAddress = Convert.ToBoolean(udp.tuning.Len_of_ASDU_adress);
            udpPort.LenCOT = Convert.ToBoolean(udp.tuning.Len_of_COT);
            udpPort.LenElementAddress = Convert.ToBoolean(udp.tuning.Len_of_element_adress);
        }
        /// <summary>
        /// Fills one UDP port from its model record in three steps: VLAN, then polling settings,
        /// then the field-length flags.
        /// </summary>
        public virtual void ModelToVModelUdpPort(UdpPort udpPort, TPORT_udp udp)
        {
            ModelToVModelUdpPortVlan(udpPort, udp);
            ModelToVModelUdpPortPortOpros(udpPort, udp);
            ModelToVModelUdpPortTuning(udpPort, udp);
        }

        /// <summary>
        /// Rebuilds the UDP port list from _model.Port_udp. The list is emptied before the loop, so
        /// every port in it afterwards comes from this call, and the loop reads only index 0.
        /// </summary>
        public virtual void ModelToVModelUdp()
        {
            // With reCreate set, the whole container is replaced. Otherwise the existing container
            // is kept and only its list is cleared.
            if (reCreate)
            {
                _viewModel.UdpPorts = new UdpPorts(_viewModel);
            }
            _viewModel.UdpPorts.ListUdpPorts.Clear();
            for (int i = 0; i < 1; i++)
            {
                TPORT_udp udp = _model.Port_udp[i];
                UdpPort udpPort = new UdpPort(_viewModel);
                if (!reCreate && i < _viewModel.UdpPorts.ListUdpPorts.Count)
                {
                    udpPort = _viewModel.UdpPorts.ListUdpPorts[i];
                }
                // Index 0 gets "LAN (UDP)" and any other index gets the cellular name.
                udpPort.Name = string.Format(i == 0 ? "LAN (UDP)" : "4G/3G/GSM (UDP)");
                ModelToVModelUdpPort(udpPort, udp);
                _viewModel.UdpPorts.ListUdpPorts.Add(udpPort);
            }
        }

        /// <summary>
        /// Rebuilds NtpSettings with one entry per element of _model.NTPs_adj, in model order. It
        /// also sets the device-wide UTC shift from the first element.
        /// </summary>
        public virtual void ModelToVModelNtp()
        {
            if (reCreate)
            {
                _viewModel.NtpSettings = new System.Collections.ObjectModel.ObservableCollection<Ntp>();
            }
            _viewModel.NtpSettings.Clear();
            for (int i = 0; i < _model.NTPs_adj.Count; i++)
            {
                TNTP_adj ntp_adj = _model.NTPs_adj[i];
                Ntp ntp = new Ntp();
                if (!reCreate && i < _viewModel.NtpSettings.Count)
                {
                    ntp = _viewModel.NtpSettings[i];
                }
                // Numbering is one-based, so element 0 becomes "SNTP Server-1" and element 2
                // becomes "SNTP Server-3".
                ntp.Name = string.Format("SNTP Server-{0}", i + 1);
                ntp.SendTimeRequest = Convert.ToBoolean(ntp_adj.NTPEnableDisable.Send_time_request);
                ntp.ReceiveMulticastNtpTime = Convert.ToBoolean(ntp_adj.NTPEnableDisable.Receive_multicast_NTP_time);
                // The raw eth1 value is cast straight to LanPortEnum with no range check, so a
                // value outside the enum stays as an unnamed enum value.
                ntp.EthPort = (LanPortEnum)ntp_adj.NTPEnableDisable.eth1;
                // Only the first NTP record supplies ShiftFromUtc, and the same field in later
                // records is not read.
                if (i == 0)
                {
                    _viewModel.Common.ShiftFromUtc = ntp_adj.NTPEnableDisable.shift_from_UTC;
                }
                // New IpAddress2 and MAC_adr objects are created and filled through their string
                // forms, so the view model does not hold the model's address objects.
                ntp.IpMulticast = new IpAddress2();
                ntp.IpMulticast.IPstring = ntp_adj.NTP_multicast.IPstring;
                ntp.MacMulticast = new MAC_adr();
                ntp.MacMulticast.MACstring = ntp_adj.MAC_multicast.MACstring;
                ntp.IntervalToSendTimeRequest = ntp_adj.time_to_send_time_request;
                ntp.IpNtpServer = new IpAddress2();
                ntp.IpNtpServer.IPstring = ntp_adj.NTP_server.IPstring;
                ntp.NtpPort = ntp_adj.Overwrite_NTP_port;
                _viewModel.NtpSettings.Add(ntp);
            }
        }

        /// <summary>
        /// Builds the display name from the model slot index: slot 0 becomes "RS-232-1", slot 1
        /// "Socket-1" and slot 4 "Socket-4". head_chanel is not read here.
        /// </summary>
        public virtual void ModelToVModelChannelName(Channel Channel, Thead_chanel head_chanel, int index)
        {
            if (index < 1)
            {
                Channel.InterfaceName = string.Format("RS-232-{0}", index + 1);
            }
            else
            {
                Channel.InterfaceName = string.Format("Socket-{0}", (index - 1) + 1);
            }
        }
        /// <summary>
        /// Copies the socket settings. active_socket is cast to SocketStateEnum without a range
        /// check.
        /// </summary>
        public virtual void ModelToVModelChannelEthernet(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.IP = new IpAddress2();
            Channel.IP.IPstring = head_chanel.IP.IPstring;
            Channel.Port = head_chanel.port;
            Channel.TimeoutChannel = head_chanel.timeout_chanel;
            Channel.SocketState = (SocketStateEnum)head_chanel.enable.active_socket;
        }
        public virtual void ModelToVModelChannelIec101Len(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.LenChannelAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_chanel_adress);
            Channel.LenAsduAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress);
            Channel.LenCOT = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_COT);
            Channel.LenElementAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_element_adress);
        }
        /// <summary>
        /// The device and ASDU addresses are copied as numbers, then the four length flags follow,
        /// each non-zero value reading as true.
        /// </summary>
        public virtual void ModelToVModelChannelIec101(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.ChannelAddress = head_chanel.chanel_tuning.address_device;
            Channel.AsduAddress = head_chanel.chanel_tuning.ASDU_address;
            ModelToVModelChannelIec101Len(Channel, head_chanel);
        }
        public virtual void ModelToVModelChannelAllowDirectTu(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.EnableDirectTu = Convert.ToBoolean(head_chanel.enable.enable_direct_TU);
        }
        public virtual void ModelToVModelChannelAllow(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.EnableTU = Convert.ToBoolean(head_chanel.enable.enable_TU);
            ModelToVModelChannelAllowDirectTu(Channel, head_chanel);
            Channel.EnableProgramming = Convert.ToBoolean(head_chanel.enable.enable_programming);
            Channel.EnableSynhTime = Convert.ToBoolean(head_chanel.enable.enable_synh_time);
            Channel.EnableSverhadaptive = Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive);
        }
        /// <summary>
        /// Picks the EnumDescriptor whose Index equals the model's select_interface code, and does
        /// the same for Select_port. When no entry matches, the list's first entry is used, so code
        /// 7 against entries indexed 0 to 3 selects entry 0. First() throws
        /// InvalidOperationException if a list is empty.
        /// </summary>
        public virtual void ModelToVModelChannelInterface(Channel Channel, Thead_chanel head_chanel)
        {
            List<EnumDescriptor> InterfaceList = Channel.InterfaceList.Where(i => i.Index == (int)head_chanel.enable.select_interface).ToList();
            Channel.Interface = InterfaceList.Count > 0 ? InterfaceList.First() : Channel.InterfaceList.First();
            List<EnumDescriptor> InterfacePortList = Channel.InterfacePortList.Where(i => i.Index == (int)head_chanel.enable.Select_port).ToList();
            Channel.InterfacePort = InterfacePortList.Count > 0 ? InterfacePortList.First() : Channel.InterfacePortList.First();
        }
        /// <summary>
        /// Uses the same match-or-first-entry rule as the interface lookup, here applied to
        /// select_protocol.
        /// </summary>
        public virtual void ModelToVModelChannelProtocol(Channel Channel, Thead_chanel head_chanel)
        {
            List<EnumDescriptor> ProtocolList = Channel.ProtocolList.Where(i => i.Index == (int)head_chanel.enable.select_protocol).ToList();
            Channel.Protocol = ProtocolList.Count > 0 ? ProtocolList.First() : Channel.ProtocolList.First();
        }
        /// <summary>
        /// The three Disable_background model flags are negated when copied, so a model value of 0
        /// gives true in the view property and 1 gives false. The compress and adaptive flags are
        /// copied without negation.
        /// </summary>
        public virtual void ModelToVModelChannelAlgoritms(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.DisableBackgroundTi = !Convert.ToBoolean(head_chanel.enable.Disable_background_TI);
            Channel.DisableBackgroundTs = !Convert.ToBoolean(head_chanel.enable.Disable_background_TC);
            Channel.EnableCompressTxAlgoritm = Convert.ToBoolean(head_chanel.enable.Enable_compress_tx_algoritm);
            Channel.EnableAdaptiveTsOprosa = Convert.ToBoolean(head_chanel.enable.enable_adaptive_tc_oprosa);
            Channel.DisableBackgroundQuality = !Convert.ToBoolean(head_chanel.enable.Disable_background_quality);
        }
        /// <summary>
        /// Uses the WithioutUpdate setters, because ModelToVModelChannels calls UpdateNewChannels
        /// and UpdateChannels once for the whole list after loading.
        /// </summary>
        public virtual void ModelToVModelChannelAddressing(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.SetStartAdressTsWithioutUpdate(head_chanel.start_adress_TC);
            Channel.SetStartAdressTiWithioutUpdate(head_chanel.start_adress_TI);
            Channel.SetStartAdressTsOprosaWithioutUpdate(head_chanel.start_adress_TC_oprosa);
            Channel.SetStartAdressTuWithioutUpdate(head_chanel.start_adress_TU);
        }

        /// <summary>
        /// Writes this channel's algorithm choices for every group. The channel's column in each
        /// model mask is its position in ChannelsSetting.Channels. Each lookup uses First(), which
        /// throws InvalidOperationException when a group has no entry for this channel.
        /// </summary>
        public virtual void ModelToVModelChannelGroupAlgoritm(Channel Channel, Thead_chanel head_chanel)
        {
            // Ordinary groups pair by order with _model.Group_descriptor, so the i-th non-polling
            // group reads descriptor i.
            List<Group> Groups = _viewModel.GroupsSettings.Groups.Where(g => g.IsTsOprosa == false).ToList();
            for (int i = 0; i < Groups.Count; i++)
            {
                Group g = Groups[i];
                var AdaptiveChannelSettings = g.AdaptiveAlgoritmSet.Where(s => s.Channel == Channel).First();
                // Index 0 means no adaptive algorithm. Otherwise Index is one plus the first of
                // the two algorithms whose mask holds 1 at this channel's column: masks 0 and 1
                // give Index 2, and masks 1 and 1 give Index 1.
                AdaptiveChannelSettings.Index = 0;
                for (byte j = 0; j < 2; j++)
                {
                    if (_model.Group_descriptor[i].adaptive_algoritm[j].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        AdaptiveChannelSettings.Index = (byte)(j + 1);
                        break;
                    }
                }
                var PeriodicChannelSettings = g.PeriodicAlgoritmSet.Where(s => s.Channel == Channel).First();
                // Periodic algorithms follow the same first-match rule as adaptive ones.
                PeriodicChannelSettings.Index = 0;
                for (byte j = 0; j < 2; j++)
                {
                    if (_model.Group_descriptor[i].periodic_algoritm[j].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        PeriodicChannelSettings.Index = (byte)(j + 1);
                        break;
                    }
                }
                // Background, command 100 and command 101 settings take the mask byte itself as
                // Index, with no search.
                var BackgroundChannelSettings = g.BackgroundAlgoritmSet.Where(s => s.Channel == Channel).First();
                BackgroundChannelSettings.Index = _model.Group_descriptor[i].mask_background[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
                var Command100ChannelSettings = g.Command100AlgoritmSet.Where(s => s.Channel == Channel).First();
                Command100ChannelSettings.Index = _model.Group_descriptor[i].mask100[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
                var Command101ChannelSettings = g.Command101AlgoritmSet.Where(s => s.Channel == Channel).First();
                Command101ChannelSettings.Index = _model.Group_descriptor[i].mask101[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
            }
            //Работа со специальными группами ТС поочередного опроса
            List<Group> GroupsOprosa = _viewModel.GroupsSettings.Groups.Where(g => g.IsTsOprosa == true).ToList();
            foreach (var g in GroupsOprosa)
            {
                var PeriodicChannelSettings = g.PeriodicAlgoritmSet.Where(s => s.Channel == Channel).First();
                PeriodicChannelSettings.Index = 0;
                // This is the first-match rule again: Index is 0 when neither periodic mask has 1,
                // otherwise j+1.
                for (byte j = 0; j < 2; j++)
                {
                    if (_model.TC_opr_descriptor.periodic_algoritm[j].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        PeriodicChannelSettings.Index = (byte)(j + 1);
                        break;
                    }
                }
                var adaptiveChannelSettings = g.AdaptiveAlgoritmSet.Where(s => s.Channel == Channel).First();
                // For polling groups, adaptive and command 100 take the mask byte directly, as the
                // background masks do for ordinary groups.
                adaptiveChannelSettings.Index = _model.TC_opr_descriptor.mask_adaptive[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
                var Command100ChannelSettings = g.Command100AlgoritmSet.Where(s => s.Channel == Channel).First();
                Command100ChannelSettings.Index = _model.TC_opr_descriptor.mask100[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
                
                return;
            }
        }
        /// <summary>
        /// Sets each ordinary group's frame type for this channel. Index is 0 when no chanel_TI
        /// mask holds 1 at the channel's column, otherwise one plus the first match. The loop scans
        /// one fewer mask than group_channel_TI_count gives for the firmware version in
        /// deviceInformation. For example, a count of 4 scans j = 0 to 2, and a 1 at j = 1 gives
        /// Index 2.
        /// </summary>
        public virtual void ModelToVModelChannelGroupKadrType(Channel Channel, Thead_chanel head_chanel)
        {
            for (int groupIndex = 0; groupIndex < _viewModel.GroupsSettings.Groups.Where(g => g.IsTsOprosa == false).ToList().Count; groupIndex++)
            {
                var ChannelSettings = _viewModel.GroupsSettings.Groups[groupIndex].KadrTypeSet.Where(g => g.Channel == Channel).First();
                ChannelSettings.Index = 0;
                for (byte j = 0; j < Encm3V5Constants.group_channel_TI_count((Encm3V5Version)(int)_viewModel.deviceInformation.firmwareVersion.ver_proshivka) - 1; j++)
                {
                    if (_model.Group_descriptor[groupIndex].chanel_TI[j].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        ChannelSettings.Index = (byte)(j + 1);
                        break;
                    }
                }
            }
        }
        public virtual void ModelToVModelChannelFar(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.FarChanelMaskAnd = Convert.ToBoolean(head_chanel.enable.far_chanel_mask_AND);
            Channel.FarChanelMaskOr = Convert.ToBoolean(head_chanel.enable.far_chanel_mask_OR);
        }
        /// <summary>
        /// modbus_long_send is narrowed to a byte.
        /// </summary>
        public virtual void ModelToVModelChannelModbus(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.ModbusLongSend = (byte)head_chanel.enable.modbus_long_send;
        }
        public virtual void ModelToVModelChannelCutTime(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.CutTimeFromTsTi = Convert.ToBoolean(head_chanel.enable.cut_time_from_TC_ti);
            Channel.CutTimeFromTiiTi = Convert.ToBoolean(head_chanel.enable.cut_time_from_TII_ti);
        }
        /// <summary>
        /// The output-table selection is narrowed to a byte and set without triggering an update.
        /// </summary>
        public virtual void ModelToVModelChannelSelectAdrOutTable(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.SetSelectAdrOutTableWithoutUpdate((byte)head_chanel.enable.select_adr_out_table);
        }
        public virtual void ModelToVModelChannelArchiveTi(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.ArchiveTi = Convert.ToBoolean(head_chanel.enable.archive_TI_chanel);
        }
        public virtual void ModelToVModelChannelDisableFastIp(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.DisableFastIP = Convert.ToBoolean(head_chanel.enable.disableFastIP);
        }

        /// <summary>
        /// Calls the field mappers in a fixed order. The two group steps run last and look up the
        /// channel's position in ChannelsSetting.Channels. A channel missing from that list gives
        /// IndexOf -1, and indexing a mask with -1 throws once any groups exist.
        /// </summary>
        public virtual void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
        {
            ModelToVModelChannelEthernet(Channel, head_chanel);
            ModelToVModelChannelIec101(Channel, head_chanel);
            ModelToVModelChannelAllow(Channel, head_chanel);
            ModelToVModelChannelInterface(Channel, head_chanel);
            ModelToVModelChannelProtocol(Channel, head_chanel);
            ModelToVModelChannelAlgoritms(Channel, head_chanel);
            ModelToVModelChannelAddressing(Channel, head_chanel);
            ModelToVModelChannelFar(Channel, head_chanel);
            ModelToVModelChannelModbus(Channel, head_chanel);
            ModelToVModelChannelCutTime(Channel, head_chanel);
            ModelToVModelChannelSelectAdrOutTable(Channel, head_chanel);
            ModelToVModelChannelArchiveTi(Channel, head_chanel);
            ModelToVModelChannelDisableFastIp(Channel, head_chanel);
            ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
            ModelToVModelChannelGroupKadrType(Channel, head_chanel);
        }
        /// <summary>
        /// Rebuilds the channel list from at most 16 model slots. With 20 model entries, slots 16
        /// to 19 are ignored, and with 3 entries only slots 0 to 2 are read.
        /// </summary>
        public virtual void ModelToVModelChannels()
        {
            if (reCreate)
            {
                _viewModel.ChannelsSetting = new ChannelsSetting(_viewModel);
            }
            else
            {
                _viewModel.ChannelsSetting.Channels.Clear();
            }
            for (int i = 0; i < 16; i++)
            {
                if (i < _model.head_chanels.Count)
                {
                    Thead_chanel head_chanel = _model.head_chanels[i];
                    Channel Channel = _viewModel.ChannelsSetting.CreateNewChannel();
                    // A channel object is created for every existing slot, but only slots whose
                    // disable_chanel flag is zero are added and filled. The name still uses slot
                    // i, so names keep the model numbering when channels are skipped.
                    if (!Convert.ToBoolean(head_chanel.enable.disable_chanel))
                    {
                        // The channel is added before mapping because the group steps in
                        // ModelToVModelChannelMain find the channel by its position in the list.
                        _viewModel.ChannelsSetting.AddChannelWithoutUpdate(Channel);
                        ModelToVModelChannelName(Channel, head_chanel, i);
                        ModelToVModelChannelMain(Channel, head_chanel);
                    }
                }
            }
            // The per-channel calls all use the WithoutUpdate variants, and these two calls run
            // once after every slot is processed.
            _viewModel.ChannelsSetting.UpdateNewChannels();
            _viewModel.ChannelsSetting.UpdateChannels();
        }
        /// <summary>
        /// Copies the ephemeral port range bounds as given, with no check that the start is below
        /// the end.
        /// </summary>
        public virtual void ModelToVModelClients()
        {
            if (reCreate)
            {
                _viewModel.ClientsSettings = new ClientsSettings();
            }
            _viewModel.ClientsSettings.EphemeralPortStart = _model.EPHEMERAL_PORT_START;
            _viewModel.ClientsSettings.EphemeralPortEnd = _model.EPHEMERAL_PORT_END;
        }

        /// <summary>
        /// Only the description text is copied from the heading record.
        /// </summary>
        public virtual void ModelToVModelDeviceDescription(Device device, Theading_device heading_device)
        {
            device.Description = heading_device.Description;
        }
    }
}
