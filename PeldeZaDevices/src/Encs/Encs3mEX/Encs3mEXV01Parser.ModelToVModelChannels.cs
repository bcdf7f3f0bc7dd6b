/*
 * Copies a device configuration from the model object (_model) into the view-model (_viewModel),
 * covering UDP ports, SNTP servers, communication channels and the client ephemeral port range.
 * The shared reCreate flag controls each conversion: when it is true, the method builds a new
 * container first, and when it is false, the existing container is cleared and filled again.
 * ModelToVModelChannels is the channel entry point. For each enabled model slot it adds a new
 * Channel, names it, and then calls ModelToVModelChannelMain, which runs the per-field converters
 * in a fixed order. Every step is virtual, so a derived parser can override any one converter and
 * still use this call chain.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using PeldeZa.Devices.Encs.Encs3mEX.Model;
    using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        /// <summary>
        /// Конвертировать УДП
        /// </summary>
        public virtual void ModelToVModelUdp()
        {
            // With reCreate set, the whole UdpPorts container is replaced; otherwise the existing
            // container is reused and only its list is emptied below.
            if (this.reCreate)
            {
                this._viewModel.UdpPorts = new UdpPorts(this._viewModel);
            }

            this._viewModel.UdpPorts.ListUdpPorts.Clear();

            // The number of ports comes from Num_Ethernet for the current SettingsVersion, not
            // from the model list, so Port_udp must hold at least that many entries or indexing
            // throws.
            for (var i = 0; i < Encs3mEXConstants.Num_Ethernet(this._viewModel.SettingsVersion); i++)
            {
                var tport = this._model.Port_udp[i];
                var udpPort = new UdpPort(this._viewModel);

                // Reuses the existing view-model port at the same position when reCreate is false
                // and the list still has an entry at index i; otherwise the freshly constructed
                // port is kept.
                if (!this.reCreate && i < this._viewModel.UdpPorts.ListUdpPorts.Count)
                {
                    udpPort = this._viewModel.UdpPorts.ListUdpPorts[i];
                }

                // The port is filled before it is added, so the list only ever receives fully
                // converted entries.
                this.ModelToVModelUdpPort(udpPort, tport);
                this._viewModel.UdpPorts.ListUdpPorts.Add(udpPort);
            }
        }

        /// <summary>
        /// Конвертировать NTP
        /// </summary>
        public virtual void ModelToVModelNtp()
        {
            if (this.reCreate)
            {
                // With reCreate set, a new empty collection replaces the old one; otherwise the
                // existing collection object is kept and emptied, so any bindings to it stay
                // attached.
                this._viewModel.NtpSettings = new ObservableCollection<Ntp>();
            }

            this._viewModel.NtpSettings.Clear();

            // One Ntp entry is produced per element of NTPs_adj, so an empty model list leaves
            // NtpSettings empty and ShiftFromUtc untouched.
            for (var i = 0; i < this._model.NTPs_adj.Count; i++)
            {
                var tntp = this._model.NTPs_adj[i];
                var ntp = new Ntp(this._viewModel);

                if (!this.reCreate && i < this._viewModel.NtpSettings.Count)
                {
                    ntp = this._viewModel.NtpSettings[i];
                }

                // Names are 1-based by model position, so index 0 becomes "SNTP Server-1" and
                // index 2 becomes "SNTP Server-3".
                ntp.Name = $"SNTP Server-{i + 1}";
                // Convert.ToBoolean maps any nonzero model flag to true and zero to false.
                ntp.SendTimeRequest = Convert.ToBoolean(tntp.NTPEnableDisable.Send_time_request);
                ntp.ReceiveMulticastNtpTime = Convert.ToBoolean(tntp.NTPEnableDisable.Receive_multicast_NTP_time);
                // Selects the port entry whose Index equals the model's Ethernet1Enabled value; if
                // none matches, FirstOrDefault leaves EthPort null.
                ntp.EthPort = ntp.EthPortList
                    .Where(x => x.Index == (byte)tntp.NTPEnableDisable.Ethernet1Enabled)
                    .FirstOrDefault();
                // The UTC offset is a device-wide setting, and it is taken only from the first
                // SNTP entry; the values in later entries are ignored.
                if (i == 0)
                {
                    this._viewModel.Common.ShiftFromUtc = tntp.NTPEnableDisable.shift_from_UTC;
                }

                // New address objects are created and filled through their string forms, so the
                // view-model never shares an address instance with the model.
                ntp.IpMulticast = new IpAddress2();
                ntp.IpMulticast.IPstring = tntp.NTP_multicast.IPstring;
                ntp.MacMulticast = new MAC_adr();
                ntp.MacMulticast.MACstring = tntp.MAC_multicast.MACstring;
                ntp.IntervalToSendTimeRequest = tntp.time_to_send_time_request;
                ntp.IpNtpServer = new IpAddress2();
                ntp.IpNtpServer.IPstring = tntp.NTP_server.IPstring;
                ntp.NtpPort = tntp.Overwrite_NTP_port;

                this._viewModel.NtpSettings.Add(ntp);
            }
        }

        /// <summary>
        /// Конвертировать имя канала
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        /// <param name="index">Индекс канала</param>
        public virtual void ModelToVModelChannelName(Channel Channel, Thead_chanel head_chanel, int index)
        {
            // Model slots 0 and 1 are serial interfaces and the rest are sockets. For example,
            // index 0 gives "RS-232-1", index 1 gives "RS-232-2", index 2 gives "Socket-1" and
            // index 5 gives "Socket-4". The name uses the model slot index, not the view-model
            // position, so skipping disabled slots does not renumber the remaining channels.
            if (index < 2)
            {
                Channel.InterfaceName = $"RS-232-{index + 1}";
            }
            else
            {
                Channel.InterfaceName = $"Socket-{index - 2 + 1}";
            }
        }

        /// <summary>
        /// Конвертировать Ethernet
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelEthernet(Channel Channel, Thead_chanel head_chanel)
        {
            // A new IpAddress2 is built from the model's string form, so the view-model channel
            // does not share the model's address object.
            Channel.IP = new IpAddress2();
            Channel.IP.IPstring = head_chanel.IP.IPstring;
            Channel.Port = head_chanel.port;
            Channel.TimeoutChannel = head_chanel.timeout_chanel;
            // The raw active_socket number is cast straight to SocketStateEnum, so a value with no
            // named member is kept as an unnamed enum value.
            Channel.SocketState = (SocketStateEnum)head_chanel.enable.active_socket;
        }

        /// <summary>
        /// Конвертировать длины полей нестандартного МЭК-101
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelIec101Len(Channel Channel, Thead_chanel head_chanel)
        {
            // Each length field is a flag: zero maps to false and any nonzero value maps to true.
            Channel.LenChannelAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_chanel_adress);
            Channel.LenAsduAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress);
            Channel.LenCOT = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_COT);
            Channel.LenElementAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_element_adress);
        }

        /// <summary>
        /// Конвертировать нестандартный МЭК-101
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelIec101(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.ChannelAddress = head_chanel.chanel_tuning.address_device;
            Channel.AsduAddress = head_chanel.chanel_tuning.ASDU_address;
            // The device and ASDU addresses are set first, and then the four field-length flags
            // are converted by the separate overridable method.
            this.ModelToVModelChannelIec101Len(Channel, head_chanel);
        }

        /// <summary>
        /// Конвертировать разрешение прямых ТУ
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelAllowDirectTu(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.EnableDirectTu = Convert.ToBoolean(head_chanel.enable.enable_direct_TU);
        }

        /// <summary>
        /// Конвертировать разрешения
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelAllow(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.EnableTU = Convert.ToBoolean(head_chanel.enable.enable_TU);
            // Direct TU permission is delegated to its own virtual method, so a derived parser can
            // change that one flag without rewriting the other permissions.
            this.ModelToVModelChannelAllowDirectTu(Channel, head_chanel);
            Channel.EnableProgramming = Convert.ToBoolean(head_chanel.enable.enable_programming);
            Channel.EnableSynhTime = Convert.ToBoolean(head_chanel.enable.enable_synh_time);
            Channel.EnableSverhadaptive = Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive);
        }

        /// <summary>
        /// Конвертировать интерфейс и порт интерфейса
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelInterface(Channel Channel, Thead_chanel head_chanel)
        {
            // Matches the model's select_interface byte against each descriptor's Index. For
            // example, if select_interface is 3 and no descriptor has Index 3, the first entry of
            // InterfaceList is used instead. First() throws InvalidOperationException if
            // InterfaceList is empty.
            List<EnumDescriptor> interfaceList = Channel.InterfaceList
                .Where(i => Convert.ToByte(i.Index) == head_chanel.enable.select_interface)
                .ToList();
            Channel.Interface = interfaceList.Count > 0 ? interfaceList.First() : Channel.InterfaceList.First();
            // The interface port is resolved the same way from Select_port, with the same fallback
            // to the first list entry.
            List<EnumDescriptor> interfacePortList = Channel.InterfacePortList
                .Where(i => Convert.ToByte(i.Index) == head_chanel.enable.Select_port)
                .ToList();
            Channel.InterfacePort = interfacePortList.Count > 0
                ? interfacePortList.First()
                : Channel.InterfacePortList.First();
        }

        /// <summary>
        /// Конвертировать протокол
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelProtocol(Channel Channel, Thead_chanel head_chanel)
        {
            // Protocol lookup follows the same rule: the first descriptor whose Index equals
            // select_protocol is used, otherwise the first protocol in the list.
            List<EnumDescriptor> ProtocolList =
                Channel.ProtocolList.Where(i => Convert.ToByte(i.Index) == head_chanel.enable.select_protocol)
                    .ToList();
            Channel.Protocol = ProtocolList.Count > 0 ? ProtocolList.First() : Channel.ProtocolList.First();
        }

        /// <summary>
        /// Конвертировать алгоритмы
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelAlgoritms(Channel Channel, Thead_chanel head_chanel)
        {
            // DisableBackgroundTi, DisableBackgroundTs and DisableBackgroundQuality receive the
            // negation of their model bits, so a model value of 0 gives true and 1 gives false.
            // The other two flags are copied without negation.
            Channel.DisableBackgroundTi = !Convert.ToBoolean(head_chanel.enable.Disable_background_TI);
            Channel.DisableBackgroundTs = !Convert.ToBoolean(head_chanel.enable.Disable_background_TC);
            Channel.EnableCompressTxAlgoritm = Convert.ToBoolean(head_chanel.enable.Enable_compress_tx_algoritm);
            Channel.EnableAdaptiveTsOprosa = Convert.ToBoolean(head_chanel.enable.enable_adaptive_tc_oprosa);
            Channel.DisableBackgroundQuality = !Convert.ToBoolean(head_chanel.enable.Disable_background_quality);
        }

        /// <summary>
        /// Конвертировать адрессацию
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelAddressing(Channel Channel, Thead_chanel head_chanel)
        {
            // Start addresses for TS, TI, TS polling, TU and SP are set through the WithoutUpdate
            // setters. ModelToVModelChannels then runs UpdateNewChannels and UpdateChannels once,
            // after all channels are filled.
            Channel.SetStartAdressTsWithioutUpdate(head_chanel.start_adress_TC);
            Channel.SetStartAdressTiWithioutUpdate(head_chanel.start_adress_TI);
            Channel.SetStartAdressTsOprosaWithioutUpdate(head_chanel.start_adress_TC_oprosa);
            Channel.SetStartAdressTuWithioutUpdate(head_chanel.start_adress_TU);
            Channel.SetStartAdressSpWithioutUpdate(head_chanel.start_adress_SP);
        }

        /// <summary>
        /// Конвертировать настройки УСПД сброса состояния прибора
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelFar(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.FarChanelMaskAnd = Convert.ToBoolean(head_chanel.enable.far_chanel_mask_AND);
            Channel.FarChanelMaskOr = Convert.ToBoolean(head_chanel.enable.far_chanel_mask_OR);
        }

        /// <summary>
        /// Конвертировать настройки МЭК-104 Modbus
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelModbus(Channel Channel, Thead_chanel head_chanel)
        {
            // The byte cast keeps only the low 8 bits of modbus_long_send.
            Channel.ModbusLongSend = (byte)head_chanel.enable.modbus_long_send;
        }

        /// <summary>
        /// Конвертировать настройки Обрезать время
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelCutTime(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.CutTimeFromTsTi = Convert.ToBoolean(head_chanel.enable.cut_time_from_TC_ti);
            Channel.CutTimeFromTiiTi = Convert.ToBoolean(head_chanel.enable.cut_time_from_TII_ti);
        }

        /// <summary>
        /// Конвертировать настройки МЭК-61850 выборка адресов из таблицы присвоений
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelSelectAdrOutTable(Channel Channel, Thead_chanel head_chanel)
        {
            // The value is passed through the WithoutUpdate setter as a byte, so it takes effect
            // in the batch update that ModelToVModelChannels runs at the end.
            Channel.SetSelectAdrOutTableWithoutUpdate((byte)head_chanel.enable.select_adr_out_table);
        }

        /// <summary>
        /// Конвертировать настройки канал архива ТИ
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelArchiveTi(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.ArchiveTi = Convert.ToBoolean(head_chanel.enable.archive_TI_chanel);
        }

        /// <summary>
        /// Конвертировать настройки заменять FastIP на IPv6
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelDisableFastIp(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.DisableFastIP = Convert.ToBoolean(head_chanel.enable.disableFastIP);
        }

        /// <summary>
        /// Конвертировать настройки алгоритмов
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelGroupAlgoritm(Channel Channel, Thead_chanel head_chanel)
        {
            // Groups that are not TS polling groups are matched by position to
            // _model.Group_descriptor, so the i-th such group reads Group_descriptor[i].
            List<Group> listTs = this._viewModel.GroupsSettings.Groups.Where(g => !g.IsTsOprosa).ToList();
            for (int i = 0; i < listTs.Count; i++)
            {
                Group group = listTs[i];
                // First() requires every group to hold an algorithm entry bound to this channel,
                // otherwise it throws InvalidOperationException.
                var AdaptiveAlgoritmSet = group.AdaptiveAlgoritmSet
                    .Where(g => g.Channel == Channel)
                    .First();
                // Index 0 means no adaptive algorithm is set. Otherwise it is 1 plus the first
                // slot whose mask bit for this channel is 1. For example, if slot 0 has 0 and slot
                // 1 has 1, Index becomes 2.
                AdaptiveAlgoritmSet.Index = 0;
                for (byte j = 0; j < 2; j++)
                {
                    // The mask column is the channel's position in ChannelsSetting.Channels, found
                    // with IndexOf. This is why the channel must already be added before this
                    // method runs; otherwise IndexOf returns -1 and the lookup throws.
                    if (this._model.Group_descriptor[i].adaptive_algoritm[j]
                            .mask[this._viewModel.ChannelsSetting.Channels.IndexOf(Channel)]
                        == 1)
                    {
                        AdaptiveAlgoritmSet.Index = (byte)(j + 1);
                        break;
                    }
                }

                var PeriodicAlgoritmSet = group.PeriodicAlgoritmSet
                    .Where(g => g.Channel == Channel)
                    .First();
                // Periodic algorithms use the same encoding: 0 when neither of the two masks has
                // the channel bit set, otherwise the first matching slot plus one.
                PeriodicAlgoritmSet.Index = 0;
                for (byte j = 0; j < 2; j++)
                {
                    if (this._model.Group_descriptor[i].periodic_algoritm[j]
                            .mask[this._viewModel.ChannelsSetting.Channels.IndexOf(Channel)]
                        == 1)
                    {
                        PeriodicAlgoritmSet.Index = (byte)(j + 1);
                        break;
                    }
                }

                var BackgroundAlgoritmSet = group.BackgroundAlgoritmSet
                    .Where(g => g.Channel == Channel)
                    .First();
                // Background, command 100 and command 101 settings copy the per-channel mask byte
                // directly into Index, without any slot search.
                BackgroundAlgoritmSet.Index = this._model.Group_descriptor[i].mask_background[this
                    ._viewModel.ChannelsSetting.Channels.IndexOf(Channel)];

                var Command100AlgoritmSet = group.Command100AlgoritmSet
                    .Where(g => g.Channel == Channel)
                    .First();
                Command100AlgoritmSet.Index = this._model.Group_descriptor[i]
                    .mask100[this._viewModel.ChannelsSetting.Channels.IndexOf(Channel)];

                var Command101AlgoritmSet = group.Command101AlgoritmSet
                    .Where(g => g.Channel == Channel)
                    .First();
                Command101AlgoritmSet.Index = this._model.Group_descriptor[i]
                    .mask101[this._viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
            }

            // TS polling groups read from the single TC_opr_descriptor instead of
            // Group_descriptor.
            List<Group> listTsOprosa = this._viewModel.GroupsSettings.Groups.Where(g => g.IsTsOprosa).ToList();
            foreach (Group group in listTsOprosa)
            {
                // The periodic index here uses the 0 or slot-plus-one encoding, while the adaptive
                // and command 100 values below are copied directly from their masks.
                var PeriodicAlgoritmSet = group.PeriodicAlgoritmSet
                    .Where(g => g.Channel == Channel)
                    .First();
                PeriodicAlgoritmSet.Index = 0;
                for (byte i = 0; i < 2; i++)
                {
                    if (this._model.TC_opr_descriptor.periodic_algoritm[i]
                            .mask[this._viewModel.ChannelsSetting.Channels.IndexOf(Channel)]
                        == 1)
                    {
                        PeriodicAlgoritmSet.Index = (byte)(i + 1);
                        break;
                    }
                }

                var AdaptiveAlgoritmSet = group.AdaptiveAlgoritmSet
                    .Where(g => g.Channel == Channel)
                    .First();
                AdaptiveAlgoritmSet.Index = this._model.TC_opr_descriptor.mask_adaptive[this._viewModel
                    .ChannelsSetting.Channels.IndexOf(Channel)];

                var Command100AlgoritmSet = group.Command100AlgoritmSet
                    .Where(g => g.Channel == Channel)
                    .First();
                Command100AlgoritmSet.Index = this._model.TC_opr_descriptor
                    .mask100[this._viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
                // The loop ends after its first pass, so only the first TS polling group is filled
                // from TC_opr_descriptor.
                break;
            }
        }

        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelGroupKadrType(Channel Channel, Thead_chanel head_chanel)
        {
            // The loop runs once per non-polling group, but Groups is indexed directly by i, and
            // Group_descriptor[i] is read for the same i.
            for (int i = 0; i < this._viewModel.GroupsSettings.Groups
                .Where(g => !g.IsTsOprosa).ToList().Count; i++)
            {
                var KadrTypeSet = this._viewModel.GroupsSettings.Groups[i].KadrTypeSet
                    .Where(g => g.Channel == Channel)
                    .First();
                // Index 0 means no TI frame channel is selected. Otherwise it is 1 plus the first
                // chanel_TI slot whose mask bit is set for this channel.
                KadrTypeSet.Index = 0;
                // The slot count depends on the firmware version. For example, if
                // group_channel_TI_count returns 4, slots 0 to 2 are checked and Index ranges from
                // 0 to 3.
                for (byte j = 0;
                     j < Encs3mEXConstants.group_channel_TI_count((Encs3mEXVersion)this._viewModel.deviceInformation.firmwareVersion.ver_proshivka) - 1;
                     j++)
                {
                    // As in the algorithm masks, the mask column is the channel's current position
                    // in ChannelsSetting.Channels.
                    if (this._model.Group_descriptor[i].chanel_TI[j]
                            .Mask[this._viewModel.ChannelsSetting.Channels.IndexOf(Channel)]
                        == 1)
                    {
                        KadrTypeSet.Index = (byte)(j + 1);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Конвертировать основные настройки
        /// </summary>
        /// <param name="Channel">Канал</param>
        /// <param name="head_chanel">Канал ефов</param>
        public virtual void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
        {
            // The converters run in this order, and the group algorithm and frame type steps come
            // last. Those two only read the channel's list position and the model's group
            // descriptors, so they do not depend on the fields set before them.
            this.ModelToVModelChannelEthernet(Channel, head_chanel);
            this.ModelToVModelChannelIec101(Channel, head_chanel);
            this.ModelToVModelChannelAllow(Channel, head_chanel);
            this.ModelToVModelChannelInterface(Channel, head_chanel);
            this.ModelToVModelChannelProtocol(Channel, head_chanel);
            this.ModelToVModelChannelAlgoritms(Channel, head_chanel);
            this.ModelToVModelChannelAddressing(Channel, head_chanel);
            this.ModelToVModelChannelFar(Channel, head_chanel);
            this.ModelToVModelChannelModbus(Channel, head_chanel);
            this.ModelToVModelChannelCutTime(Channel, head_chanel);
            this.ModelToVModelChannelSelectAdrOutTable(Channel, head_chanel);
            this.ModelToVModelChannelArchiveTi(Channel, head_chanel);
            this.ModelToVModelChannelDisableFastIp(Channel, head_chanel);
            this.ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
            this.ModelToVModelChannelGroupKadrType(Channel, head_chanel);
        }

        /// <summary>
        /// Конвертировать каналы
        /// </summary>
        public virtual void ModelToVModelChannels()
        {
            // With reCreate set, a new ChannelsSetting replaces the old one; otherwise the
            // existing object is kept and its channel list is emptied.
            if (this.reCreate)
            {
                this._viewModel.ChannelsSetting = new ChannelsSetting(this._viewModel);
            }
            else
            {
                this._viewModel.ChannelsSetting.Channels.Clear();
            }

            // Processes at most channel_number slots, and fewer when the model supplies fewer
            // head_chanels entries. Slots beyond the model list are skipped silently.
            for (int i = 0; i < Encs3mEXConstants.channel_number; i++)
            {
                if (i < this._model.head_chanels.Count)
                {
                    Thead_chanel head_chanel = this._model.head_chanels[i];

                    // A channel is created for every present slot, but it is kept only if the slot
                    // is enabled; a disabled slot's channel is dropped.
                    Channel Channel = this._viewModel.ChannelsSetting.CreateNewChannel();

                    // Убираем отключенные каналы
                    if (!Convert.ToBoolean(head_chanel.enable.disable_chanel))
                    {
                        // Adding the channel before converting it is required, because the group
                        // conversions look up the channel's position with IndexOf.
                        this._viewModel.ChannelsSetting.AddChannelWithoutUpdate(Channel);

                        // Имя
                        this.ModelToVModelChannelName(Channel, head_chanel, i);
                        // Основные настройки
                        this.ModelToVModelChannelMain(Channel, head_chanel);
                    }
                }
            }

            // The two update calls run once, after all channels have been added and filled through
            // the WithoutUpdate members.
            this._viewModel.ChannelsSetting.UpdateNewChannels();
            this._viewModel.ChannelsSetting.UpdateChannels();
        }

        /// <summary>
        /// Конвертировать настройки клиентов
        /// </summary>
        public virtual void ModelToVModelClients()
        {
            if (this.reCreate)
            {
                // With reCreate set, a new ClientsSettings is created; otherwise the two range
                // values overwrite the existing object's fields.
                this._viewModel.ClientsSettings = new ClientsSettings();
            }

            // The ephemeral port start and end are copied as they are, without checking that start
            // is below end.
            this._viewModel.ClientsSettings.EphemeralPortStart = this._model.EPHEMERAL_PORT_START;
            this._viewModel.ClientsSettings.EphemeralPortEnd = this._model.EPHEMERAL_PORT_END;
        }
    }
}
