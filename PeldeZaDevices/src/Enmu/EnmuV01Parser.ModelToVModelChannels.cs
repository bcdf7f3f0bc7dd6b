/*
 * Copies the device's raw configuration records from _model into the editable view model held in
 * _viewModel. ModelToVModelChannels is the entry point for channels. It rebuilds or clears the
 * channel list, turns each enabled record of _model.head_chanels into a Channel, fills it through
 * ModelToVModelChannelMain, and then runs the list updates once at the end. The group methods look
 * up per-channel masks in _model.Group_descriptor and _model.TC_opr_descriptor by the channel's
 * position in the Channels list, so a channel must be added before it is filled. The client and
 * device methods each copy one field of the raw header into a Clients or Device object.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;



namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {
        /// <summary>
        /// Конвертация сетевых установок в модель представления
        /// </summary>
        public virtual void ModelToVModelChannelEthernet(Channel Channel, Thead_chanel head_chanel)
        {
            // A new IpAddress2 is built and only its string form is copied, so the Channel never
            // holds the model's address object.
            Channel.IP = new IpAddress2();
            Channel.IP.IPstring = head_chanel.IP.IPstring;
            Channel.Port = head_chanel.port;
            Channel.TimeoutChannel = head_chanel.timeout_chanel;
            // The raw active_socket value is cast straight to SocketStateEnum, with no check that
            // it is a defined member.
            Channel.SocketState = (SocketStateEnum)head_chanel.enable.active_socket;
        }
        /// <summary>
        /// Конвертация установленных длин
        /// </summary>
        public virtual void ModelToVModelChannelIec101Len(Channel Channel, Thead_chanel head_chanel)
        {
            // Each raw length setting becomes a boolean flag through Convert.ToBoolean, so a zero
            // value gives false.
            Channel.LenChannelAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_chanel_adress);
            Channel.LenAsduAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress);
            Channel.LenCOT = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_COT);
            Channel.LenElementAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_element_adress);
        }
        /// <summary>
        /// Конвертация адресов прибора
        /// </summary>
        public virtual void ModelToVModelChannelIec101(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.ChannelAddress = head_chanel.chanel_tuning.address_device;
            Channel.AsduAddress = head_chanel.chanel_tuning.ASDU_address;
            // The addresses are set first. The length flags then come from the same chanel_tuning
            // block through a separate overridable method, so a derived parser can replace the
            // length handling alone.
            ModelToVModelChannelIec101Len(Channel, head_chanel);
        }
        /// <summary>
        /// Разрешения работы команд
        /// </summary>
        public virtual void ModelToVModelChannelAllowDirectTu(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.EnableDirectTu = Convert.ToBoolean(head_chanel.enable.enable_direct_TU);
        }
        /// <summary>
        /// Разрешения работы команд
        /// </summary>
        public virtual void ModelToVModelChannelAllow(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.EnableTU = Convert.ToBoolean(head_chanel.enable.enable_TU);
            // Direct TU has its own virtual method so it can be overridden apart from the other
            // permission flags set here.
            ModelToVModelChannelAllowDirectTu(Channel, head_chanel);
            Channel.EnableProgramming = Convert.ToBoolean(head_chanel.enable.enable_programming);
            Channel.EnableSynhTime = Convert.ToBoolean(head_chanel.enable.enable_synh_time);
            Channel.EnableSverhadaptive = Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive);
        }
        /// <summary>
        /// Конвертация выбор интерфейса
        /// </summary>
        public virtual void ModelToVModelChannelInterface(Channel Channel, Thead_chanel head_chanel)
        {
            // Picks the InterfaceList entry whose Index, converted to byte, equals the raw
            // select_interface code. If no entry matches, the first list entry is used instead.
            // First() throws if InterfaceList is empty.
            List<EnumDescriptor> enumInterface = Channel.InterfaceList.Where(i => Convert.ToByte(i.Index) == head_chanel.enable.select_interface).ToList();
            Channel.Interface = enumInterface.Count > 0 ? enumInterface.First() : Channel.InterfaceList.First();
            // The port is chosen the same way, falling back to the first entry of
            // InterfacePortList when nothing matches Select_port.
            List<EnumDescriptor> enumportInterface = Channel.InterfacePortList.Where(i => Convert.ToByte(i.Index) == head_chanel.enable.Select_port).ToList();
            Channel.InterfacePort = enumportInterface.Count > 0 ? enumportInterface.First() : Channel.InterfacePortList.First();
        }
        /// <summary>
        /// Конвертация выбор протокола
        /// </summary>
        public virtual void ModelToVModelChannelProtocol(Channel Channel, Thead_chanel head_chanel)
        {
            List<EnumDescriptor> enumProtocol = Channel.ProtocolList.Where(i => Convert.ToByte(i.Index) == head_chanel.enable.select_protocol).ToList();
            // When the raw protocol code matches no entry, the first entry of ProtocolList becomes
            // the selection.
            Channel.Protocol = enumProtocol.Count > 0 ? enumProtocol.First() : Channel.ProtocolList.First();
        }
        /// <summary>
        /// Конвертация различных атрибутов алгоритмов
        /// </summary>
        public virtual void ModelToVModelChannelAlgoritms(Channel Channel, Thead_chanel head_chanel)
        {
            // These three properties store the negation of their raw bits. A raw
            // Disable_background_TI of 1 gives DisableBackgroundTi false, and a raw 0 gives true.
            // The other two lines copy their bits unchanged.
            Channel.DisableBackgroundTi = !Convert.ToBoolean(head_chanel.enable.Disable_background_TI);
            Channel.DisableBackgroundTs = !Convert.ToBoolean(head_chanel.enable.Disable_background_TC);
            Channel.EnableCompressTxAlgoritm = Convert.ToBoolean(head_chanel.enable.Enable_compress_tx_algoritm);
            Channel.EnableAdaptiveTsOprosa = Convert.ToBoolean(head_chanel.enable.enable_adaptive_tc_oprosa);
            Channel.DisableBackgroundQuality = !Convert.ToBoolean(head_chanel.enable.Disable_background_quality);
        }
        /// <summary>
        /// Copies the five start addresses for TS, TI, TS-oprosa, TU and SP through the channel's
        /// WithioutUpdate setters. The list-wide updates in ModelToVModelChannels run only after
        /// every channel is filled.
        /// </summary>
        public virtual void ModelToVModelChannelAddressing(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.SetStartAdressTsWithioutUpdate(head_chanel.start_adress_TC);
            Channel.SetStartAdressTiWithioutUpdate(head_chanel.start_adress_TI);
            Channel.SetStartAdressTsOprosaWithioutUpdate(head_chanel.start_adress_TC_oprosa);
            Channel.SetStartAdressTuWithioutUpdate(head_chanel.start_adress_TU);
            Channel.SetStartAdressSpWithioutUpdate(head_chanel.start_adress_SP);
        }
        /// <summary>
        /// Конвертация атрибутов дальних каналов
        /// </summary>
        public virtual void ModelToVModelChannelFar(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.FarChanelMaskAnd = Convert.ToBoolean(head_chanel.enable.far_chanel_mask_AND);
            Channel.FarChanelMaskOr = Convert.ToBoolean(head_chanel.enable.far_chanel_mask_OR);
        }
        /// <summary>
        /// Конвертация параметра длинна передачи модбас ТУ
        /// </summary>
        public virtual void ModelToVModelChannelModbus(Channel Channel, Thead_chanel head_chanel)
        {
            // The raw value is cast to byte, so only its low eight bits are kept.
            Channel.ModbusLongSend = (byte)head_chanel.enable.modbus_long_send;
        }
        /// <summary>
        /// Конвертация атрибутов вырезание времени
        /// </summary>
        public virtual void ModelToVModelChannelCutTime(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.CutTimeFromTsTi = Convert.ToBoolean(head_chanel.enable.cut_time_from_TC_ti);
            Channel.CutTimeFromTiiTi = Convert.ToBoolean(head_chanel.enable.cut_time_from_TII_ti);
        }
        /// <summary>
        /// Конвертация выбора адреса
        /// </summary>
        public virtual void ModelToVModelChannelSelectAdrOutTable(Channel Channel, Thead_chanel head_chanel)
        {
            // The raw selection is truncated to byte and passed to the setter that skips the
            // update step.
            Channel.SetSelectAdrOutTableWithoutUpdate((byte)head_chanel.enable.select_adr_out_table);
        }
        /// <summary>
        /// Конвертация выборки
        /// </summary>
        public virtual void ModelToVModelChannelArchiveTi(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.ArchiveTi = Convert.ToBoolean(head_chanel.enable.archive_TI_chanel);
        }
        /// <summary>
        /// Конвертация быстрой выборки
        /// </summary>
        public virtual void ModelToVModelChannelDisableFastIp(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.DisableFastIP = Convert.ToBoolean(head_chanel.enable.disableFastIP);
        }
        /// <summary>
        /// Конвертация групповых алгоритмов
        /// </summary>
        public virtual void ModelToVModelChannelGroupAlgoritm(Channel Channel, Thead_chanel head_chanel)
        {
            // Takes only the groups that are not TS-oprosa, in list order. The ind-th such group
            // is paired with _model.Group_descriptor[ind], so both lists must share that order.
            var groups = _viewModel.GroupsSettings.Groups.Where(g => !g.IsTsOprosa).ToList();

            for (int ind = 0; ind < groups.Count; ind++)
            {
                var group = groups[ind];

                // Every group must hold a ChannelSet for this Channel, or First() throws.
                ChannelSet curChSet = group.AdaptiveAlgoritmSet.Where(g => g.Channel == Channel).First();
                // Index 0 means the channel is in neither adaptive algorithm. Otherwise Index is 1
                // or 2 for the first algorithm whose mask has a 1 at the channel's position. For
                // example, if algorithm 0 has a 0 there and algorithm 1 has a 1, Index becomes 2.
                curChSet.Index = 0;
                for (byte i = 0; i < 2; i++)
                    if (_model.Group_descriptor[ind].adaptive_algoritm[i].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        curChSet.Index = (byte)(i + 1);
                        break;
                    }
                // The periodic set is decoded with the same 0, 1 or 2 rule, reusing curChSet.
                curChSet = group.PeriodicAlgoritmSet.Where(g => g.Channel == Channel).First();
                curChSet.Index = 0;
                for (byte i = 0; i < 2; i++)
                    if (_model.Group_descriptor[ind].periodic_algoritm[i].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        curChSet.Index = (byte)(i + 1);
                        break;
                    }
                // The background, command 100 and command 101 masks are copied directly as Index
                // values, with no decoding. The mask position is again the channel's IndexOf in
                // Channels.
                group.BackgroundAlgoritmSet.Where(g => g.Channel == Channel).First().Index = _model.Group_descriptor[ind].mask_background[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
                group.Command100AlgoritmSet.Where(g => g.Channel == Channel).First().Index = _model.Group_descriptor[ind].mask100[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
                group.Command101AlgoritmSet.Where(g => g.Channel == Channel).First().Index = _model.Group_descriptor[ind].mask101[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
            }
            // TS-oprosa groups all read the single _model.TC_opr_descriptor rather than an entry
            // of Group_descriptor.
            groups = _viewModel.GroupsSettings.Groups.Where(g => g.IsTsOprosa).ToList();
            // The break at the end of the loop body means only the first TS-oprosa group is
            // filled.
            foreach (var group in groups)
            {
                ChannelSet curChSet = group.PeriodicAlgoritmSet.Where(g => g.Channel == Channel).First();
                curChSet.Index = 0;
                for (byte i = 0; i < 2; i++)
                    if (_model.TC_opr_descriptor.periodic_algoritm[i].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        curChSet.Index = (byte)(i + 1);
                        break;
                    }
                // Unlike ordinary groups, the adaptive Index here is the raw mask_adaptive value
                // rather than a 1 or 2 algorithm number.
                group.AdaptiveAlgoritmSet.Where(g => g.Channel == Channel).First().Index = _model.TC_opr_descriptor.mask_adaptive[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
                group.Command100AlgoritmSet.Where(g => g.Channel == Channel).First().Index = _model.TC_opr_descriptor.mask100[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
                break;
            }
        }
        /// <summary>
        /// Конвертация типов кадров в групповых алгоритмах
        /// </summary>
        public virtual void ModelToVModelChannelGroupKadrType(Channel Channel, Thead_chanel head_chanel)
        {
            // The bound counts the non-oprosa groups, but Groups[ind] indexes the full list. This
            // relies on those groups being the first entries of Groups. The count is recomputed on
            // every pass.
            for (int ind = 0; ind < _viewModel.GroupsSettings.Groups.Where(g => !g.IsTsOprosa).ToList().Count; ind++)
            {
                var kadrTypeCh = _viewModel.GroupsSettings.Groups[ind].KadrTypeSet.Where(g => g.Channel == Channel).First();
                kadrTypeCh.Index = 0;
                // The loop checks one fewer TI frame mask than group_channel_TI_count reports for
                // the firmware version. For example, with a count of 4, i runs from 0 to 2, so
                // Index ends up between 0 and 3. Index 0 means no mask had a 1 at the channel's
                // position.
                for (byte i = 0; i < EnmuConstants.group_channel_TI_count((EnmuVersion)_viewModel.deviceInformation.firmwareVersion.ver_proshivka) - 1; i++)
                    if (_model.Group_descriptor[ind].chanel_TI[i].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        kadrTypeCh.Index = (byte)(i + 1);
                        break;
                    }
            }
        }
        /// <summary>
        /// Конвертация одного канала
        /// </summary>
        public virtual void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
        {
            // The scalar fields are converted first. The two group methods run last; they read
            // only _model and the channel's list position, not the fields set above.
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
        /// Конвертация вектора каналов
        /// </summary>
        public virtual void ModelToVModelChannels()
        {
            // With reCreate set, a fresh ChannelsSetting replaces the old one. Otherwise the
            // existing object is kept and only its channel list is emptied.
            if (reCreate)
            {
                _viewModel.ChannelsSetting = new ChannelsSetting(_viewModel);
            }
            else
            {
                _viewModel.ChannelsSetting.Channels.Clear();
            }
            // At most 16 records are read. Extra entries in head_chanels are ignored, and fewer
            // records simply end the work early.
            for (int i = 0; i < 16; i++)
            {
                if (i < _model.head_chanels.Count)
                {
                    Thead_chanel head_chanel = _model.head_chanels[i];
                    // A Channel is created even for a disabled record but is never added to the
                    // list. Later channels therefore shift down. If record 0 is disabled, record 1
                    // becomes Channels[0], and its group masks are read at position 0.
                    Channel Channel = _viewModel.ChannelsSetting.CreateNewChannel();
                    if (!Convert.ToBoolean(head_chanel.enable.disable_chanel))
                    {
                        // Adding the channel before filling it is required, because the group
                        // methods look up its position with IndexOf. A channel missing from the
                        // list would give -1 and fail the mask lookup.
                        _viewModel.ChannelsSetting.AddChannelWithoutUpdate(Channel);
                        // The name conversion receives the raw record index i, not the channel's
                        // position in the list.
                        ModelToVModelChannelName(Channel, head_chanel, i);
                        ModelToVModelChannelMain(Channel, head_chanel);
                    }
                }
            }

            // The new-channel and channel-list updates run once, after every channel has been
            // added and filled.
            _viewModel.ChannelsSetting.UpdateNewChannels();
            _viewModel.ChannelsSetting.UpdateChannels();
        }
        /// <summary>
        /// Конвертация сетевых установок в модель представления
        /// </summary>
        public virtual void ModelToVModelClients()
        {
            if (reCreate)
            {
                // Without reCreate, the existing ClientsSettings is kept and only its two port
                // bounds are overwritten.
                _viewModel.ClientsSettings = new ClientsSettings();
            }
            _viewModel.ClientsSettings.EphemeralPortStart = _model.EPHEMERAL_PORT_START;
            _viewModel.ClientsSettings.EphemeralPortEnd = _model.EPHEMERAL_PORT_END;
        }
        /// <summary>
        /// Конвертация Порта устройства
        /// </summary>
        public virtual void ModelToVModelDevicePort(Device device, Theading_device heading_device)
        {
            // The port is matched by Index equality. Unlike the channel selectors, there is no
            // fallback, so an unknown code leaves Port null.
            List<EnumDescriptor> enumPort = device.PortNames.Where(p => p.Index == heading_device.port.port).ToList();
            device.Port = enumPort.Count > 0 ? enumPort.First() : null;
        }
        /// <summary>
        /// Конвертация ожидания после приёма
        /// </summary>
        public virtual void ModelToVModelDeviceTimeoutAfterReceive(Device device, Theading_device heading_device)
        {
            // The raw timeout is stored as it stands through TimeoutAfterReceiveModel.
            device.TimeoutAfterReceiveModel = heading_device.port.timeout_after_receive;
        }
        /// <summary>
        /// Конвертация запрета опроса
        /// </summary>
        public virtual void ModelToVModelDeviceDisablePoll(Device device, Theading_device heading_device)
        {
            device.DisablePoll = Convert.ToBoolean(heading_device.port.disable_opros);
        }
        /// <summary>
        /// Конвертация enable101
        /// </summary>
        public virtual void ModelToVModelDeviceEnable101(Device device, Theading_device heading_device)
        {
            device.Enable101 = Convert.ToBoolean(heading_device.port.enable101);
        }
        /// <summary>
        /// Конвертация запрета синхронизации
        /// </summary>
        public virtual void ModelToVModelDeviceSynch(Device device, Theading_device heading_device)
        {
            // EnableSynch is the negation of the raw disable bit, so a raw 0 gives true.
            device.EnableSynch = !Convert.ToBoolean(heading_device.port.disable_synh);
        }
        /// <summary>
        /// Конвертация дальнего действия по маске удалённого устройства
        /// </summary>
        public virtual void ModelToVModelDeviceFarDeviceMaskOr(Device device, Theading_device heading_device)
        {
            device.FarDeviceMaskOr = Convert.ToBoolean(heading_device.port.far_device_mask_OR);
        }
        /// <summary>
        /// Конвертация запрета автоматического опроса телесигналов опроса
        /// </summary>
        public virtual void ModelToVModelDeviceDisableTsOprosa(Device device, Theading_device heading_device)
        {
            device.DisableTsOprosa = Convert.ToBoolean(heading_device.port.TC_opr_disable);
        }
        /// <summary>
        /// Конвертация описания
        /// </summary>
        public virtual void ModelToVModelDeviceDescription(Device device, Theading_device heading_device)
        {
            device.Description = heading_device.Description;
        }
        /// <summary>
        /// Конвертация длин и адресов для iec 101
        /// </summary>
        public virtual void ModelToVModelDeviceIec101(Device device, Theading_device heading_device)
        {
            // With no link_tuning block, the method returns early. The address and length
            // properties keep whatever values they already held.
            if (heading_device.link_tuning == null)
            {
                return;
            }
            device.DeviceAddress = heading_device.link_tuning.address_device;
            device.AsduAddress = heading_device.link_tuning.ASDU_address;

            device.LenChannelAddress = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_chanel_adress);
            device.LenAsduAddress = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_ASDU_adress);
            device.LenCOT = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_COT);
            device.LenElementAddress = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_element_adress);
        }
        /// <summary>
        /// Конвертация резервного устройства
        /// </summary>
        public virtual void ModelToVModelDeviceReserve(Device device, Theading_device heading_device)
        {
            // name_device is a one-based reference into ListDevices, and 0 means no reserve. A
            // value past the list's count is also treated as none, which avoids an index error.
            if (heading_device.name_device == 0 || heading_device.name_device > _viewModel.Devices.ListDevices.Count)
            {
                device.ReserveDevice = null;
                return;
            }
            // IsReserving is set only here, on the path where a reserve device is found.
            device.IsReserving = true;
            // For example, name_device 3 selects ListDevices[2].
            device.ReserveDevice = _viewModel.Devices.ListDevices[heading_device.name_device - 1];
        }
        /// <summary>
        /// Конвертация количества телесигналов
        /// </summary>
        public virtual void ModelToVModelDeviceNumParametersTs(Device device, Theading_device heading_device)
        {
            device.NumTs = heading_device.num_TC;
        }
        /// <summary>
        /// Конвертация количества телесигналов опроса
        /// </summary>
        public virtual void ModelToVModelDeviceNumParametersTsOprosa(Device device, Theading_device heading_device)
        {
            device.NumTsOprosa = heading_device.num_TCoprosa;
        }
        /// <summary>
        /// Конвертация количества телеизмерений
        /// </summary>
        public virtual void ModelToVModelDeviceNumParametersTi(Device device, Theading_device heading_device)
        {
            device.NumTi = heading_device.num_TI;
        }
        /// <summary>
        /// Конвертация количества телеуправления
        /// </summary>
        public virtual void ModelToVModelDeviceNumParametersTu(Device device, Theading_device heading_device)
        {
            device.NumTu = heading_device.num_TU;
        }
        /// <summary>
        /// Конвертация количества СП
        /// </summary>
        public virtual void ModelToVModelDeviceNumParametersSp(Device device)
        {
            // The SP count is not read from the header. It is the number of entries in
            // _model.convert_table_SP whose lokal_adr equals this device's DeviceIndex, narrowed
            // to ushort.
            device.NumSp = (ushort)_model.convert_table_SP.convert_adress_SP.Where(u => u.lokal_adr == device.DeviceIndex).ToList().Count;
        }
    }
}
