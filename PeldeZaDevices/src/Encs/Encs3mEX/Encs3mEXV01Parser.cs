/*
 * Copies a device configuration held in _model into the editable _viewModel, and starts the
 * reverse copy, for one firmware generation of the device. ModelToVModel and VModelToModel each
 * run a fixed sequence of section copies, and each section is split into small virtual steps so
 * that a derived parser can override a single field without redoing the whole section. All steps
 * read and write the shared _model and _viewModel fields. The reCreate flag decides whether a
 * section container is built anew or kept; kept containers have their lists cleared and refilled.
 * Numbered lists in the model are matched by position to lists in the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        /// <summary>
        /// Copies the whole model into the view model, section by section. Info must run first
        /// because later steps read _viewModel.deviceInformation; for example, the group frame-type
        /// step takes its channel count from its firmware version. The viewModel argument is passed
        /// only to the AVR and IEC 61850 steps; every other step works on the _viewModel field.
        /// </summary>
        public override void ModelToVModel(Encs3mEXViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdp();
            ModelToVModelNtp();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelDeviceParameters();
            ModelToVModelAvr(viewModel);
            ModelToVModelIec61850(viewModel);
        }

        /// <summary>
        /// Writes the view model back into the model in a fixed section order. The argument is not
        /// passed on, so each step works from the _model and _viewModel fields.
        /// </summary>
        public override void VModelToModel(Encs3mEXViewModel viewModel)
        {

            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelIec104();
            VModelToModelTuWaitRingModem();
            VModelToModelEphemeralPort();
            VModelToModelChannels();
            VModelToModelUarts();
            VModelToModelUdp();
            VModelToModelCommonAskTime();
            VModelToModelDevices();
            VModelToModelGroupTsOprosa();
            VModelToModelNtp();
            VModelToModelParameters();
            VModelToModelGroups();
            VModelToModelAvr();
            VModelToModelCoeff();

            VModelToModelIec61850();
        }
        #region ModelToVModel

        
        /// <summary>
        /// Fills the device identity: the driver name is looked up by casting the firmware version
        /// to Encs3mEXVersion, and the version text is formatted as "(v3)" for version 3.
        /// </summary>
        public virtual void ModelToVModelInfo()
        {
            _viewModel.deviceInfo = _model.deviceInfo;
            _viewModel.DeviceName = PeldeZa.Devices.Encs.Encs3mEX.Model.Encs3mEXDriver.GetDriver((Encs3mEXVersion) _model.deviceInfo.version.ver_proshivka).DeviceName;
            _viewModel.DeviceVersion = String.Format("(v{0})", _model.deviceInfo.version.ver_proshivka);
            // When the model has no device information, one is built from the firmware version,
            // serial number and device id; otherwise the model's own object is assigned to the
            // view model.
            if (_model.deviceInformation == null)
            {
                _viewModel.deviceInformation = new Encs3mEXInformation(_model.deviceInfo.version);
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;
                // A zero device id in the model is replaced with a fixed fallback id, so the view
                // model never shows an id of zero.
                if (_viewModel.deviceInformation.deviceId == 0)
                {
                    _viewModel.deviceInformation.deviceId = 0x32F4E30E;
                }
            }
            else
            {
                _viewModel.deviceInformation = _model.deviceInformation;
            }
            // Runs after deviceInformation has been assigned on either branch, so the version
            // refresh sees the current device information.
            _viewModel.UpdateDeviceVersion();
        }

        public virtual void ModelToVModelCommonReserving()
        {
            // Convert.ToBoolean treats any nonzero flag value as true, so only a stored 0 turns
            // main reserving off.
            _viewModel.Common.MainReserving = Convert.ToBoolean(_model.EnableDisable.MAIN);
        }

        /// <summary>
        /// Fills general settings: the info string, the password, the time source, the common ask
        /// time and the reserving flag. When reCreate is set, the Common object is replaced before
        /// it is filled; otherwise the existing object is overwritten in place.
        /// </summary>
        public virtual void ModelToVModelCommon()
        {
            if (reCreate)
            {
                _viewModel.Common = new ViewModel.Common(_viewModel);
            }
            _viewModel.Common.Info = _model.info_string;
            _viewModel.Common.Password = _model.password;
            // The stored time-source selector is cast straight to TimeSourceEnum, so its numeric
            // value must match an enum member.
            _viewModel.Common.TimeSource = (TimeSourceEnum)_model.EnableDisable.select_GPS_104;
            _viewModel.Common.CommonAskTime = _model.common_ask_time;
            ModelToVModelCommonReserving();
        }

        public virtual void ModelToVModelGroupName(Group group, TGroup_descriptor group_descriptor)
        {
            group.Name = group_descriptor.string_group_descriptor;
        }

        public virtual void ModelToVModelGroupType(Group group, TGroup_descriptor group_descriptor)
        {
            group.GroupType = Encs3mEXFeatures.GetGroupType(_viewModel, group_descriptor);
        }

        public virtual void ModelToVModelGroupSign(Group group, TGroup_descriptor group_descriptor)
        {
            group.Sign = Convert.ToBoolean(group_descriptor.sign);
        }
        public virtual void ModelToVModelGroupCoefTransformation(Group group, TGroup_descriptor group_descriptor)
        {
            group.CoefTransformation = group_descriptor.Coefficient;
        }

        public virtual void ModelToVModelGroupConvertToFloat(Group group, TGroup_descriptor group_descriptor)
        {
            group.ConvertToFloat = Convert.ToBoolean(group_descriptor.use_float_to_transmit);
        }


        public virtual void ModelToVModelGroupNotMergeAlgoritm(Group group, TGroup_descriptor group_descriptor)
        {
            group.NotMergeAlgoritm = Convert.ToBoolean(group_descriptor.not_copmress_algoritm);
        }

        /// <summary>
        /// Reads five frame-type codes per channel, in this order: periodic, background, adaptive,
        /// command 100 and command 101. Channel 0 takes them from the descriptor's
        /// InformationIndices, and channel i takes them from chanel_TI[i - 1].TelemetryInfo. With a
        /// channel count of 3, the sources are InformationIndices, then chanel_TI[0], then
        /// chanel_TI[1].
        /// </summary>
        public virtual void ModelToVModelGroupKadrTypes(Group group, TGroup_descriptor group_descriptor)
        {
            List<byte> types = group_descriptor.InformationIndices;
            // The loop bound comes from the firmware version, not from the list sizes.
            // ChannelsKadrTypesList must therefore hold that many entries, and each code list must
            // hold at least five.
            for (int i = 0; i < Encs3mEXConstants.group_channel_TI_count((Encs3mEXVersion) _viewModel.deviceInformation.firmwareVersion.ver_proshivka); i++)
            {
                GroupChannelKadrType gtype = group.ChannelsKadrTypesList[i];
                if (i > 0)
                {
                    types = group_descriptor.chanel_TI[i - 1].TelemetryInfo;
                }
                gtype.PeriodicKadrType = Encs3mEXFeatures.GetKadrType(types[0]);
                gtype.BackgroundKadrType = Encs3mEXFeatures.GetKadrType(types[1]);
                gtype.AdaptiveKadrType = Encs3mEXFeatures.GetKadrType(types[2]);
                gtype.Command100KadrType = Encs3mEXFeatures.GetKadrType(types[3]);
                gtype.Command101KadrType = Encs3mEXFeatures.GetKadrType(types[4]);

            }
        }

        /// <summary>
        /// A TIT type is read only for groups whose type has enum index 3. This depends on
        /// GroupType, which ModelToVModelGroupType has already set.
        /// </summary>
        public virtual void ModelToVModelGroupTitType(Group group, TGroup_descriptor group_descriptor)
        {
            if (group.GroupType.EnumIndex == 3)
            {
                group.TitType = Encs3mEXFeatures.GetGroupTitType(_viewModel, group_descriptor);
            }
        }

        /// <summary>
        /// The group's IsFloat value chooses between the float field and the integer field of the
        /// descriptor. A negative integer value would make Convert.ToUInt32 throw
        /// OverflowException.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptiveAlgoritm.DeltaAbsolut = adaptive_algoritm.delta_absolut_f;
            }
            else
            {
                adaptiveAlgoritm.DeltaAbsolut = Convert.ToUInt32(adaptive_algoritm.delta_absolut_l);
            }
        }

        /// <summary>
        /// The float branch takes the value modulo 0xFFFF: 70000.0 gives 4465. The integer branch
        /// keeps the low 16 bits: 70000 gives 4464. Convert.ToUInt16 throws OverflowException on a
        /// negative result.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptiveAlgoritm.DeltaRelative = Convert.ToUInt16(adaptive_algoritm.delta_relative_f % 0xFFFF);
            }
            else
            {
                adaptiveAlgoritm.DeltaRelative = Convert.ToUInt16(adaptive_algoritm.delta_relative_l & 0xFFFF);
            }
        }

        /// <summary>
        /// Uses the same float or integer choice as the other bounds, so the float and integer
        /// fields of one adaptive set are never mixed.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveUpperBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptiveAlgoritm.UpperBound = adaptive_algoritm.upper_bound_f;
            }
            else
            {
                adaptiveAlgoritm.UpperBound = Convert.ToUInt32(adaptive_algoritm.upper_bound_l);
            }
        }

        public virtual void ModelToVModelGroupAlgoritmAdaptiveLowerBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptiveAlgoritm.LowerBound = adaptive_algoritm.lower_bound_f;
            }
            else
            {
                adaptiveAlgoritm.LowerBound = Convert.ToUInt32(adaptive_algoritm.lower_bound_l);
            }
        }

        /// <summary>
        /// Copies one adaptive set. The three enable flags become booleans, and the delta and bound
        /// values are then copied. The display name is 1-based, so index 0 is shown as set 1.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptive(Group group, int index, TGroup_descriptor group_descriptor)
        {
            // The view-model group must already hold an adaptive settings entry at this index;
            // this step fills that entry and never adds one.
            GroupAlgoritmAdaptiveSettings adaptiveAlgoritm = group.AdaptiveAlgoritmSettings[index];
            Tadaptive_algoritm algoritm = group_descriptor.adaptive_algoritm[index];
            adaptiveAlgoritm.Name = String.Format("{0} {1}", Localization.Set, index + 1);
            adaptiveAlgoritm.EnableAbsolutAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].absolut_adaptiv_algoritm);
            adaptiveAlgoritm.EnableRelativeAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].relative_adaptiv_algoritm);
            adaptiveAlgoritm.EnableLimitAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].limit_adaptiv_algoritm);
            ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(group, adaptiveAlgoritm, algoritm);
            ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(group, adaptiveAlgoritm, algoritm);
            ModelToVModelGroupAlgoritmAdaptiveUpperBound(group, adaptiveAlgoritm, algoritm);
            ModelToVModelGroupAlgoritmAdaptiveLowerBound(group, adaptiveAlgoritm, algoritm);

        }

        /// <summary>
        /// The loop count comes from the descriptor's adaptive list. The group's
        /// AdaptiveAlgoritmSettings must be at least that long.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveSettings(Group group, TGroup_descriptor group_descriptor)
        {
            for (int i = 0;  i < group_descriptor.adaptive_algoritm.Count; i++)
            {
                ModelToVModelGroupAlgoritmAdaptive(group, i, group_descriptor);
            }
        }

        /// <summary>
        /// Copies only the transmit time of each periodic set and names the set with a 1-based
        /// number. The group's PeriodicAlgoritmSettings must be as long as the descriptor's
        /// periodic list.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmPeriodicSettings(Group group, TGroup_descriptor group_descriptor)
        {
            for (int i = 0; i < group_descriptor.periodic_algoritm.Count; i++)
            {
                GroupAlgoritmPeriodicSettings periodicAlgoritm = group.PeriodicAlgoritmSettings[i];
                periodicAlgoritm.Name = String.Format("{0} {1}", Localization.Set, i + 1);
                periodicAlgoritm.TimeTransmit = group_descriptor.periodic_algoritm[i].time_transmit;
            }
        }

        public virtual void ModelToVModelGroupAlgoritms(Group group, TGroup_descriptor group_descriptor)
        {
            ModelToVModelGroupAlgoritmAdaptiveSettings(group, group_descriptor);
            ModelToVModelGroupAlgoritmPeriodicSettings(group, group_descriptor);
        }

        /// <summary>
        /// Order matters here. The type is set before the TIT type, which checks it, and both are
        /// set before the algorithm settings, which branch on IsFloat.
        /// </summary>
        public virtual void ModelToVModelGroup(Group group, TGroup_descriptor group_descriptor)
        {
            ModelToVModelGroupName(group, group_descriptor);
            ModelToVModelGroupType(group, group_descriptor);
            ModelToVModelGroupTitType(group, group_descriptor);
            ModelToVModelGroupSign(group, group_descriptor);
            ModelToVModelGroupCoefTransformation(group, group_descriptor);
            ModelToVModelGroupConvertToFloat(group, group_descriptor);
            ModelToVModelGroupNotMergeAlgoritm(group, group_descriptor);
            ModelToVModelGroupKadrTypes(group, group_descriptor);
            ModelToVModelGroupAlgoritms(group, group_descriptor);
            
        }

        /// <summary>
        /// Rebuilds the group list from the descriptors, one new Group per descriptor in model
        /// order. It then adds the TS-polling pseudo-group last, so the list ends up one longer
        /// than Group_descriptor.
        /// </summary>
        public virtual void ModelToVModelGroups()
        {
            if (reCreate)
            {
                _viewModel.GroupsSettings = new GroupsSettings(_viewModel);
            }
            // Clearing happens on both branches, so groups left from an earlier load are never
            // kept alongside the new ones.
            _viewModel.GroupsSettings.Groups.Clear();

            for (int i = 0; i < _model.Group_descriptor.Count; i++)
            {
                TGroup_descriptor group_descriptor = _model.Group_descriptor[i];
                
                Group group = new Group(_viewModel, false);
        
                ModelToVModelGroup(group, group_descriptor);

        
                _viewModel.GroupsSettings.Groups.Add(group);
            }
            ModelToVModelGroupTsOprosa();
           
            // Selection state is reset after the list is rebuilt. The adaptive, periodic and
            // frame-type set indices go back to 0, and the current algorithm becomes the first of
            // the five entries, the sporadic (adaptive) one.
            _viewModel.GroupsSettings.CurrentAdaptiveAlgoritmSet = 0;
            _viewModel.GroupsSettings.CurrentPeriodicAlgoritmSet = 0;

            _viewModel.GroupsSettings.Algoritms = new System.Collections.ObjectModel.ObservableCollection<EncsGroupsAlgoritm>()
            {
                new EncsGroupsAlgoritm(Localization.SporadicAlgorithm,GroupsTypeAlgoritmsEnum.Adaptive),
                new EncsGroupsAlgoritm(Localization.PeriodicAlgorithm,GroupsTypeAlgoritmsEnum.Periodic),
                new EncsGroupsAlgoritm(Localization.BackgroundScan,GroupsTypeAlgoritmsEnum.Background),
                new EncsGroupsAlgoritm(Localization.Command100,GroupsTypeAlgoritmsEnum.Command100),
                new EncsGroupsAlgoritm(Localization.Command101,GroupsTypeAlgoritmsEnum.Command101),
            };
            _viewModel.GroupsSettings.CurrentAlgoritm = _viewModel.GroupsSettings.Algoritms.First();
            _viewModel.GroupsSettings.CurrentKadrTypeSet = 0;
        
        }



        /// <summary>
        /// Builds the extra group that carries the TS-polling periods. It is marked IsTsOprosa and
        /// copies exactly two periodic transmit times. Its single adaptive set is only named and
        /// gets no values. Both the model's periodic list and the new group's periodic settings
        /// must hold at least two entries.
        /// </summary>
        public virtual void ModelToVModelGroupTsOprosa()
        {
           
            TTC_opr_descriptor tcOpr = _model.TC_opr_descriptor;
            Group group_ = new Group(_viewModel, false);
            group_.IsTsOprosa = true;
            group_.Name = Localization.TsState;           
            for (int i = 0; i < 2; i++)
            {
                GroupAlgoritmPeriodicSettings periodicAlgoritm = group_.PeriodicAlgoritmSettings[i];
                periodicAlgoritm.Name = String.Format("{0} {1}", Localization.Set, i + 1);
                periodicAlgoritm.TimeTransmit = tcOpr.periodic_algoritm[i].time_transmit; 
            }
            GroupAlgoritmAdaptiveSettings adaptiveAlgoritm = group_.AdaptiveAlgoritmSettings[0];
            adaptiveAlgoritm.Name = String.Format("{0} {1}", Localization.Set, 1);
            _viewModel.GroupsSettings.Groups.Add(group_);

        }

        /// <summary>
        /// Fills one LAN entry from position i of MyIP and position i of ethernet_define, so both
        /// lists must be at least i + 1 long. Each address is copied into a new IpAddress2 through
        /// its string form.
        /// </summary>
        public virtual void ModelToVModelNetWorkLan(int i, NetWorkLan Lan)
        {
            Lan.MyIP = new IpAddress2();
            Lan.MyIP.IPstring = _model.MyIP[i].IPstring;
            Lan.Subnet = new IpAddress2();
            Lan.Subnet.IPstring = _model.ethernet_define[i].SubnetMask.IPstring;
            Lan.Gateway = new IpAddress2();
            Lan.Gateway.IPstring = _model.ethernet_define[i].GatewayIP.IPstring;
            Lan.NetBiosName = _model.ethernet_define[i].nb_name_lan;
            // Index 0 reads the first set of NetBIOS, default-name and DHCP flags. Any other index
            // reads the second set, so only two LANs have their own flags.
            Lan.EnableNetBiosName = Convert.ToBoolean(i == 0 ? _model.EnableDisable.IP_ENABLE_NBNS1 : _model.EnableDisable.IP_ENABLE_NBNS2);
            Lan.DefaultNetBiosName = Convert.ToBoolean(i == 0 ? _model.EnableDisable.IP_DEFAULT_NAME1 : _model.EnableDisable.IP_DEFAULT_NAME2);
            Lan.EnableDHCP = Convert.ToBoolean(i == 0 ? _model.EnableDisable.IP_ENABLE_DHCP1 : _model.EnableDisable.IP_ENABLE_DHCP2);
        }

        /// <summary>
        /// The number of LAN entries follows the count of MyIP. When reCreate is set, the container
        /// is replaced; either way its list is cleared before it is refilled.
        /// </summary>
        public virtual void ModelToVModelMyIP()
        {

            if (reCreate)
            {
                _viewModel.NetWorkLans = new NetWorkLans(_viewModel);
            }
            _viewModel.NetWorkLans.ListNetWorkLans.Clear();

            for (int i = 0; i < _model.MyIP.Count; i++)
            {
                NetWorkLan netWorkLan = new NetWorkLan(_viewModel);
                ModelToVModelNetWorkLan(i, netWorkLan);
                _viewModel.NetWorkLans.ListNetWorkLans.Add(netWorkLan);
            }
        }

        /// <summary>
        /// Rebuilds the routing list, one item per routing table row. Addresses are copied through
        /// their string form into new IpAddress2 objects.
        /// </summary>
        public virtual void ModelToVModelRouting()
        {
            if (reCreate)
            {
                _viewModel.RoutingSettings = new RoutingSettings();
            }
            _viewModel.RoutingSettings.ListRoutingItems.Clear();
            for (int i = 0; i < _model.Routing_Table.Count; i++)
            {

                RoutingItem routingItem = new RoutingItem(_viewModel);
                routingItem.DstNet = new IpAddress2();
                routingItem.DstNet.IPstring = _model.Routing_Table[i].Dst_net.IPstring;
                routingItem.NetMask = new IpAddress2();
                routingItem.NetMask.IPstring = _model.Routing_Table[i].net_mask.IPstring;
                routingItem.Gateway = new IpAddress2();
                routingItem.Gateway.IPstring = _model.Routing_Table[i].GatewayIP.IPstring;
                routingItem.Use = Convert.ToBoolean(_model.Routing_Table[i].use);
                // An interface number beyond the item's interface list falls back to the first
                // interface. For example, with two interfaces a stored 5 selects index 0.
                int index = _model.Routing_Table[i].interface_ >= routingItem.InterfaceList.Count ? 0 : _model.Routing_Table[i].interface_;
                routingItem.Interface = routingItem.InterfaceList[index];
                _viewModel.RoutingSettings.ListRoutingItems.Add(routingItem);
            }
        }
        /// <summary>
        /// Network settings are the LAN list followed by the routing table.
        /// </summary>
        public virtual void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
            ModelToVModelRouting();
        }
        public virtual void ModelToVModelUartBaudrate(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.Baudrate = uart_rom.baudrate;
        }

        /// <summary>
        /// Parity stays None unless parity is enabled; when it is enabled, the even-parity flag
        /// chooses Even, and otherwise Odd.
        /// </summary>
        public virtual void ModelToVModelUartParity(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.Parity = Convert.ToBoolean(uart_rom.option.parity_enable) ? (Convert.ToBoolean(uart_rom.option.even_parity) ? DeviceParityEnum.Even : DeviceParityEnum.Odd) : DeviceParityEnum.None;
        }

        public virtual void ModelToVModelUartSynch(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.Synch = Convert.ToBoolean(uart_rom.option.send_synh_on_port);
        }

        public virtual void ModelToVModelUartEnableSendOnSlave(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.EnableSendOnSlave = Convert.ToBoolean(uart_rom.option.enable_send_on_slave);
        }

        public virtual void ModelToVModelUartRs485Delay(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.Rs485Delay = uart_rom.RS485_delay;
        }

        public virtual void ModelToVModelUartRxTrg(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.RxTrg = uart_rom.RxTRG;
        }

        /// <summary>
        /// Copies the baud rate, parity, send-on-slave, RS-485 delay and RX trigger of one port.
        /// </summary>
        public virtual void ModelToVModelUart(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            ModelToVModelUartBaudrate(AsyncPort, uart_rom);
            ModelToVModelUartParity(AsyncPort, uart_rom);
            ModelToVModelUartEnableSendOnSlave(AsyncPort, uart_rom);
            ModelToVModelUartRs485Delay(AsyncPort, uart_rom);
            ModelToVModelUartRxTrg(AsyncPort, uart_rom);
        }

        /// <summary>
        /// Creates one port per entry that GetSupportUart reports. Each entry's 1-based Index
        /// chooses the ROM config, so Index 1 reads uart_roms[0], and the same index gives the name
        /// "COM-1".
        /// </summary>
        public virtual void ModelToVModelUarts()
        {
            if (reCreate)
            {
                _viewModel.AsyncPorts = new AsyncPorts(_viewModel);
            }
            _viewModel.AsyncPorts.ListAsyncPorts.Clear();
            foreach (EnumDescriptor enumDescriptor in Encs3mEXFeatures.GetSupportUart(_viewModel))
            {
                TXR16L788_config uart_rom = _model.uart_roms[enumDescriptor.Index - 1];
                // Entries with a sequence index below 8 get the full baud list, from 100 to
                // 115200, and have their RS-485 delay and RX trigger fields shown. The rest get
                // the shorter list that starts at 2400 and keep AsyncPort's default visibility.
                bool isUart = enumDescriptor.SeqIndex < 8;
                AsyncPort port = new AsyncPort(_viewModel, enumDescriptor);
                if (isUart)
                {
                    VModelUartInitBaudrate(port);
                    port.RS485delayVisibly = Visibility.Visible;
                    port.RxTRGVisibly = Visibility.Visible;
                }
                else
                {
                    VModelUartInitBaudrateOther(port);
                }
                ModelToVModelUart(port, uart_rom);
                port.Name = String.Format("COM-{0}", enumDescriptor.Index);
                _viewModel.AsyncPorts.ListAsyncPorts.Add(port);
            }
        }

        /// <summary>
        /// Replaces the port's baud rate choices with thirteen values from 100 to 115200.
        /// </summary>
        public virtual void VModelUartInitBaudrate(AsyncPort port)
        {
            port.BaudraeteArray = new uint[] { 100, 110, 200, 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200  };
        }

        /// <summary>
        /// Replaces the port's baud rate choices with seven values from 2400 to 115200.
        /// </summary>
        public virtual void VModelUartInitBaudrateOther(AsyncPort port)
        {
            port.BaudraeteArray = new uint[] { 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        }
        /// <summary>
        /// Channels104Settings is not rebuilt under reCreate; it is cleared and refilled with a
        /// single entry named "Ethernet". That entry holds the k and w parameters and the three
        /// timeouts from the global Ethernet IEC 104 block.
        /// </summary>
        public virtual void ModelToVModelIec104()
        {
            
            _viewModel.Channels104Settings.Clear();
            Iec104Settings iec104Settings = new Iec104Settings();
            iec104Settings.Name = "Ethernet";
            iec104Settings.KParameter = _model.global_104eth.KFactor;
            iec104Settings.WParameter = _model.global_104eth.WindowSize;
            iec104Settings.T1 = _model.global_104eth.Timeout1;
            iec104Settings.T2 = _model.global_104eth.Timeout2;
            iec104Settings.T3 = _model.global_104eth.Timeout3;            
            _viewModel.Channels104Settings.Add(iec104Settings);
        }
        /// <summary>
        /// Copies the broadcast MAC through its string form into a new MAC_adr.
        /// </summary>
        public virtual void ModelToVModelUdpPortMac(UdpPort udpPort, TPORT_udp udp)
        {
            udpPort.MAC_broadcast = new MAC_adr();
            udpPort.MAC_broadcast.MACstring = udp.MAC_broadcast.MACstring;
        }

        public virtual void ModelToVModelUdpPortVlan(UdpPort udpPort, TPORT_udp udp)
        {
            // The VLAN number is copied whatever the use flag says, so a disabled VLAN keeps its
            // stored id.
            udpPort.UseVlan = Convert.ToBoolean(udp.use_vlan);
            udpPort.Vlan = udp.VLAN;
        }

        /// <summary>
        /// Copies the broadcast IP through its string form into a new IpAddress2.
        /// </summary>
        public virtual void ModelToVModelUdpPortIp(UdpPort udpPort, TPORT_udp udp)
        {
            udpPort.IP_broadcast = new IpAddress2();
            udpPort.IP_broadcast.IPstring = udp.IP_broadcast.IPstring;
        }


        /// <summary>
        /// The polling port pair is copied as stored: the remote port first, then the local port.
        /// </summary>
        public virtual void ModelToVModelUdpPortPortOpros(UdpPort udpPort, TPORT_udp udp)
        {
            udpPort.RemotePort = udp.udp_remote_port_opros;
            udpPort.LocalPort = udp.udp_local_port_opros;
        }

        public virtual void ModelToVModelUdpPortSynh(UdpPort udpPort, TPORT_udp udp)
        {
            udpPort.Synhronization = Convert.ToBoolean(udp.send_synh_on_port);
        }

        /// <summary>
        /// Each IEC address-length field becomes a boolean, so any nonzero stored length reads as
        /// true.
        /// </summary>
        public virtual void ModelToVModelUdpPortTuning(UdpPort udpPort, TPORT_udp udp)
        {
            udpPort.LenChannelAddress = Convert.ToBoolean(udp.tuning.Len_of_chanel_adress);
            udpPort.LenAsduAddress = Convert.ToBoolean(udp.tuning.Len_of_ASDU_adress);
            udpPort.LenCOT = Convert.ToBoolean(udp.tuning.Len_of_COT);
            udpPort.LenElementAddress = Convert.ToBoolean(udp.tuning.Len_of_element_adress);
        }

        /// <summary>
        /// Fills a UDP port from its VLAN settings, polling ports and address-length tuning.
        /// </summary>
        public virtual void ModelToVModelUdpPort(UdpPort udpPort, TPORT_udp udp)
        {
            ModelToVModelUdpPortVlan(udpPort, udp);           
            ModelToVModelUdpPortPortOpros(udpPort, udp);
            ModelToVModelUdpPortTuning(udpPort, udp);
        }
        #endregion
    }
}
