/*
 * Copies a device's stored configuration record (_model) into the editable view model (_viewModel)
 * one section at a time, and declares the reverse entry point that writes the view model back.
 * ModelToVModel runs a fixed sequence of section steps. Each section step either builds new
 * container objects when reCreate is set or keeps the existing ones, then clears its list and
 * refills it from the model's arrays. Every field copy is a separate virtual method that a derived
 * parser can override on its own. The info step must run before the groups step, because the group
 * channel count is read from the device information that the info step sets.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {
        /// <summary>
        /// Runs the model-to-view sections in a fixed order. ModelToVModelInfo comes first because
        /// ModelToVModelGroupKadrTypes reads _viewModel.deviceInformation.firmwareVersion, which
        /// Info assigns. The parameter is passed only to the IEC 61850 step; the steps defined here
        /// read _model and write the _viewModel field.
        /// </summary>
        public override void ModelToVModel(EnmuViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdp();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelDeviceParameters();
            ModelToVModelIec61850(viewModel);
        }
        /// <summary>
        /// Writes the view model back into the model in a fixed section order, starting with the
        /// version. Reordering these calls changes which section is written before which.
        /// </summary>
        public override void VModelToModel(EnmuViewModel viewModel)
        {
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();            
            VModelToModelIec104();
            VModelToModelEphemeralPort();
            VModelToModelChannels();
            VModelToModelUarts();
            VModelToModelUdp();
            VModelToModelCommonAskTime();
            VModelToModelDevices();
            VModelToModelShiftTimeFromUtc();
            VModelToModelGroupTsOprosa();
            VModelToModelParameters();
            VModelToModelGroups();
            VModelToModelCoeff();
            VModelToModelIec61850();
        }

        /// <summary>
        /// Fills in device identity. The firmware version number picks the driver that supplies the
        /// display name, and it also forms the version label, for example "(v1)" when ver_proshivka
        /// is 1. When the model has no device information, a new EnmuInformation object is built
        /// from the version, serial number and device id. Otherwise the model's object is assigned
        /// directly.
        /// </summary>
        public virtual void ModelToVModelInfo()
        {
            _viewModel.deviceInfo = _model.deviceInfo;
            _viewModel.DeviceName = EnmuDriver.GetDriver((EnmuVersion)_model.deviceInfo.version.ver_proshivka).DeviceName;
            _viewModel.DeviceVersion = String.Format("(v{0})", _model.deviceInfo.version.ver_proshivka);
            if (_model.deviceInformation == null)
            {
                _viewModel.deviceInformation = new EnmuInformation(_model.deviceInfo.version);
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;
                // A zero device id is replaced with a fixed default, so the view never shows id 0.
                if (_viewModel.deviceInformation.deviceId == 0) _viewModel.deviceInformation.deviceId = 0xED010001;
            }
            else
            {
                _viewModel.deviceInformation = _model.deviceInformation;
            }
            // Called after deviceInformation is assigned, so either branch has already set it.
            _viewModel.UpdateDeviceVersion();
        }
        public virtual void ModelToVModelCommonInfo()
        {
            _viewModel.Common.Info = _model.info_string;
        }
        public virtual void ModelToVModelCommonPassword()
        {
            _viewModel.Common.Password = _model.password;
        }
        public virtual void ModelToVModelCommonTimeSource()
        {
            // The stored selector is cast straight to TimeSourceEnum, so its numeric values must
            // match the enum members.
            _viewModel.Common.TimeSource = (TimeSourceEnum)_model.EnableDisable.select_GPS_104;
        }
        public virtual void ModelToVModelCommonAskTime()
        {
            _viewModel.Common.CommonAskTime = _model.common_ask_time;
        }
        public virtual void ModelToVModelCommonShiftFromUtc()
        {
            _viewModel.Common.ShiftFromUtc = _model.shift_from_UTC;
        }
        /// <summary>
        /// The sub-steps assign plain values onto Common, so when reCreate is false they overwrite
        /// the existing Common object in place.
        /// </summary>
        public virtual void ModelToVModelCommon()
        {
            if (reCreate) _viewModel.Common = new ViewModel.Common(_viewModel);
            ModelToVModelCommonInfo();
            ModelToVModelCommonPassword();
            ModelToVModelCommonTimeSource();
            ModelToVModelCommonAskTime();
            ModelToVModelCommonShiftFromUtc();
        }

        public virtual void ModelToVModelGroupName(Group group, TGroup_descriptor group_descriptor) 
        {
            group.Name = group_descriptor.string_group_descriptor;
        }
        public virtual void ModelToVModelGroupType(Group group, TGroup_descriptor group_descriptor)
        {
            group.GroupType = EnmuFeatures.GetGroupType(_viewModel, group_descriptor);
        }
        public virtual void ModelToVModelGroupSign(Group group, TGroup_descriptor group_descriptor)
        {
            // A non-zero Sign byte becomes true and zero becomes false. The other flag copies
            // below use the same Convert.ToBoolean rule.
            group.Sign = Convert.ToBoolean(group_descriptor.Sign);
        }
        public virtual void ModelToVModelGroupCoefTransformation(Group group, TGroup_descriptor group_descriptor)
        {
            group.CoefTransformation = group_descriptor.ScaleFactor;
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
        /// Fills the frame type for each algorithm on every group channel. Channel 0 takes the TS
        /// codes from Indications, and channel i (i ≥ 1) takes chanel_TI[i - 1].TI. For example,
        /// with a count of 3, channels 1 and 2 read chanel_TI[0] and chanel_TI[1]. The loop count
        /// depends on the firmware version, so ChannelsKadrTypesList and chanel_TI must have at
        /// least that many entries.
        /// </summary>
        public virtual void ModelToVModelGroupKadrTypes(Group group, TGroup_descriptor group_descriptor)
        {
            var ti = group_descriptor.Indications;
            for (var i = 0; i < EnmuConstants.group_channel_TI_count((EnmuVersion)(int)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); i++)
            {
                var groupChannel = group.ChannelsKadrTypesList[i];
                if (i > 0) ti = group_descriptor.chanel_TI[i - 1].TI;//0 - ts
                // The five codes sit at fixed positions: 0 periodic, 1 background, 2 adaptive, 3
                // command 100, 4 command 101.
                groupChannel.PeriodicKadrType = EnmuFeatures.GetKadrType(ti[0]);
                groupChannel.BackgroundKadrType = EnmuFeatures.GetKadrType(ti[1]);
                groupChannel.AdaptiveKadrType = EnmuFeatures.GetKadrType(ti[2]);
                groupChannel.Command100KadrType = EnmuFeatures.GetKadrType(ti[3]);
                groupChannel.Command101KadrType = EnmuFeatures.GetKadrType(ti[4]);
            }
        }
        /// <summary>
        /// Uses GroupType, so it must run after ModelToVModelGroupType. For any type other than
        /// ScalableSumm, TitType keeps its value.
        /// </summary>
        public virtual void ModelToVModelGroupTitType(Group group, TGroup_descriptor group_descriptor)
        {
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                group.TitType = EnmuFeatures.GetGroupTitType(_viewModel, group_descriptor);
            }
        }
        /// <summary>
        /// IsFloat chooses between the float field and the integer field of the model record. In
        /// the integer case, Convert.ToUInt32 throws OverflowException for a value outside the
        /// UInt32 range.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat) adaptiveAlgoritm.DeltaAbsolut = adaptive_algoritm.delta_absolut_f;
            else adaptiveAlgoritm.DeltaAbsolut = Convert.ToUInt32(adaptive_algoritm.delta_absolut_l);
        }
        /// <summary>
        /// In the float case, the value is first reduced modulo 65535 and then rounded to the
        /// nearest UInt16; for example, 70000.0 becomes 4465. In the integer case only the low 16
        /// bits are kept; for example, 0x12345 becomes 0x2345.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat) adaptiveAlgoritm.DeltaRelative = Convert.ToUInt16(adaptive_algoritm.delta_relative_f % UInt16.MaxValue);
            else adaptiveAlgoritm.DeltaRelative = Convert.ToUInt16(adaptive_algoritm.delta_relative_l & 0xFFFF);
        }
        public virtual void ModelToVModelGroupAlgoritmAdaptiveUpperBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat) adaptiveAlgoritm.UpperBound = adaptive_algoritm.upper_bound_f;
            else adaptiveAlgoritm.UpperBound = Convert.ToUInt32(adaptive_algoritm.upper_bound_l);
        }
        public virtual void ModelToVModelGroupAlgoritmAdaptiveLowerBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat) adaptiveAlgoritm.LowerBound = adaptive_algoritm.lower_bound_f;
            else adaptiveAlgoritm.LowerBound = Convert.ToUInt32(adaptive_algoritm.lower_bound_l);
        }

        /// <summary>
        /// Copies one adaptive set at the given index. The display name is 1-based, so index 0
        /// becomes "Set 1". The three enable flags come from the model record, and then the four
        /// numeric limits follow, each converted according to the group's IsFloat.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptive(Group group, Int32 index, TGroup_descriptor group_descriptor)
        {
            GroupAlgoritmAdaptiveSettings adaptiveAlgoritm = group.AdaptiveAlgoritmSettings[index];
            Tadaptive_algoritm adaptive_algoritm = group_descriptor.adaptive_algoritm[index];
            adaptiveAlgoritm.Name = String.Format("{0} {1}", Localization.Set, index + 1);
            adaptiveAlgoritm.EnableAbsolutAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].absolut_adaptiv_algoritm);
            adaptiveAlgoritm.EnableRelativeAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].relative_adaptiv_algoritm);
            adaptiveAlgoritm.EnableLimitAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].limit_adaptiv_algoritm);
            ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(group, adaptiveAlgoritm, adaptive_algoritm);
            ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(group, adaptiveAlgoritm, adaptive_algoritm);
            ModelToVModelGroupAlgoritmAdaptiveUpperBound(group, adaptiveAlgoritm, adaptive_algoritm);
            ModelToVModelGroupAlgoritmAdaptiveLowerBound(group, adaptiveAlgoritm, adaptive_algoritm);
        }
        /// <summary>
        /// Driven by the model's list length, so group.AdaptiveAlgoritmSettings must hold at least
        /// as many entries or indexing throws.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveSettings(Group group, TGroup_descriptor group_descriptor)
        {
            for (var i = 0; i < group_descriptor.adaptive_algoritm.Count; i++)
            {
                ModelToVModelGroupAlgoritmAdaptive(group, i, group_descriptor);
            }
        }
        /// <summary>
        /// Same rule as the adaptive sets: one periodic set per model entry, named "Set 1", "Set 2"
        /// and so on, with only the transmit time copied.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmPeriodicSettings(Group group, TGroup_descriptor group_descriptor)
        {
            for (var i = 0; i < group_descriptor.periodic_algoritm.Count; i++)
            {
                var adaptiveAlgoritm = group.PeriodicAlgoritmSettings[i];                
                adaptiveAlgoritm.Name = String.Format("{0} {1}", Localization.Set, i + 1);
                adaptiveAlgoritm.TimeTransmit = group_descriptor.periodic_algoritm[i].time_transmit;
            }
        }        
        public virtual void ModelToVModelGroupAlgoritms(Group group, TGroup_descriptor group_descriptor)
        {
            ModelToVModelGroupAlgoritmAdaptiveSettings(group, group_descriptor);
            ModelToVModelGroupAlgoritmPeriodicSettings(group, group_descriptor);
        }
        /// <summary>
        /// Name, type and then TIT type must stay in this order, since the TIT step reads
        /// GroupType. Algorithm settings are filled last, after the type and float flags are in
        /// place.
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
        /// Rebuilds the group list with one Group per model descriptor, in model order. The TS
        /// polling group is then appended last, so with N descriptors it ends up at index N.
        /// Finally the algorithm selector is reset: five algorithm entries are created, the first
        /// (sporadic) is selected, and the set and frame-type indices go back to 0.
        /// </summary>
        public virtual void ModelToVModelGroups()
        {
            if (reCreate) _viewModel.GroupsSettings = new GroupsSettings(_viewModel);
            _viewModel.GroupsSettings.Groups.Clear();
            for (var i = 0; i != _model.Group_descriptor.Count; i++)
            {
                var group_descriptor = _model.Group_descriptor[i];
                var group = new Group(_viewModel, false);
                ModelToVModelGroup(group, group_descriptor);
                _viewModel.GroupsSettings.Groups.Add(group);
            }         
            ModelToVModelGroupTsOprosa();
            _viewModel.GroupsSettings.CurrentAdaptiveAlgoritmSet = 0;
            _viewModel.GroupsSettings.CurrentPeriodicAlgoritmSet = 0;
            // The order of this list fixes what index 0 to 4 mean to the view, and it matches the
            // frame-type code positions used in ModelToVModelGroupKadrTypes.
            _viewModel.GroupsSettings.Algoritms = new System.Collections.ObjectModel.ObservableCollection<GroupsAlgoritm>{
                new GroupsAlgoritm(Localization.SporadicAlgorithm, GroupsTypeAlgoritms.Adaptive),
                new GroupsAlgoritm(Localization.PeriodicAlgorithm, GroupsTypeAlgoritms.Periodic),
                new GroupsAlgoritm(Localization.BackgroundScan, GroupsTypeAlgoritms.Background),
                new GroupsAlgoritm(Localization.Command100, GroupsTypeAlgoritms.Command100),
                new GroupsAlgoritm(Localization.Command101, GroupsTypeAlgoritms.Command101)};
            _viewModel.GroupsSettings.CurrentAlgoritm = _viewModel.GroupsSettings.Algoritms.First();
            _viewModel.GroupsSettings.CurrentKadrTypeSet = 0;
        }
        /// <summary>
        /// Builds the synthetic TS polling group from TC_opr_descriptor instead of a group
        /// descriptor. It copies exactly two periodic transmit times, so periodic_algoritm there
        /// needs at least two entries. Only the first adaptive set gets a name; its other values
        /// are left as the new Group sets them. It appends to GroupsSettings.Groups, so
        /// GroupsSettings must already exist.
        /// </summary>
        public virtual void ModelToVModelGroupTsOprosa()
        {
            TTC_opr_descriptor tc_opr_descriptor = _model.TC_opr_descriptor;
            Group group = new Group(_viewModel, false);
            group.IsTsOprosa = true;
            group.Name = Localization.TsState;
            for (var i = 0; i < 2; i++)
            {
                GroupAlgoritmPeriodicSettings adaptiveAlgoritm = group.PeriodicAlgoritmSettings[i];
                adaptiveAlgoritm.Name = String.Format("{0} {1}", Localization.Set, i + 1);
                adaptiveAlgoritm.TimeTransmit = tc_opr_descriptor.periodic_algoritm[i].time_transmit;
            }
            GroupAlgoritmAdaptiveSettings adaptiveAlgoritmAdaptive = group.AdaptiveAlgoritmSettings[0];
            adaptiveAlgoritmAdaptive.Name = String.Format("{0} {1}", Localization.Set, 1);
            _viewModel.GroupsSettings.Groups.Add(group);
        }
        /// <summary>
        /// Creates one NetWorkLan per MyIP entry. Subnet, gateway and NetBIOS name are read from
        /// ethernet_define at the same index, so ethernet_define must have at least as many entries
        /// as MyIP. Each address is copied into a fresh IpAddress2 through its string form.
        /// </summary>
        public virtual void ModelToVModelMyIP()
        {
            if (reCreate) _viewModel.NetWorkLans = new NetWorkLans(_viewModel);
            _viewModel.NetWorkLans.ListNetWorkLans.Clear();
            for (var i = 0; i < _model.MyIP.Count; i++)
            {
                var netWorkLan = new NetWorkLan(_viewModel);
                netWorkLan.MyIP = new IpAddress2();
                netWorkLan.MyIP.IPstring = _model.MyIP[i].IPstring;
                netWorkLan.Subnet = new IpAddress2();
                netWorkLan.Subnet.IPstring = _model.ethernet_define[i].SubnetMask.IPstring;
                netWorkLan.Gateway = new IpAddress2();
                netWorkLan.Gateway.IPstring = _model.ethernet_define[i].GatewayIP.IPstring;
                netWorkLan.NetBiosName = _model.ethernet_define[i].nb_name_lan;
                // The enable flags are separate numbered fields in EnableDisable, so only
                // interfaces 0, 1 and 2 receive them. Any later interface keeps the flag values
                // its constructor sets.
                if (i == 0)
                {
                    netWorkLan.EnableNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS1);
                    netWorkLan.DefaultNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME1);
                    netWorkLan.EnableDHCP = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP1);
                    // PRP reserving is read only for the first interface, and only when Enable_PRP
                    // is non-zero.
                    if (Convert.ToBoolean(_model.EnableDisable.Enable_PRP))
                    {
                        netWorkLan.Reserving = EnmuFeatures.NetWork_PrpEnable_Value(_viewModel, i);
                    }
                }
                else if (i == 1)
                {
                    netWorkLan.EnableNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS2);
                    netWorkLan.DefaultNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME2);
                    netWorkLan.EnableDHCP = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP2);
                }
                else if (i == 2)
                {
                    netWorkLan.EnableNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS3);
                    netWorkLan.DefaultNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME3);
                    netWorkLan.EnableDHCP = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP3);
                }
                _viewModel.NetWorkLans.ListNetWorkLans.Add(netWorkLan);
            }
        }
        /// <summary>
        /// Rebuilds the routing list with one item per Routing_Table row. The addresses are copied
        /// through string form into new IpAddress2 objects.
        /// </summary>
        public virtual void ModelToVModelRouting()
        {
            if (reCreate) _viewModel.RoutingSettings = new RoutingSettings();
            _viewModel.RoutingSettings.ListRoutingItems.Clear();
            for (var i = 0; i < _model.Routing_Table.Count; i++)
            {
                var routingItem = new RoutingItem(_viewModel);
                routingItem.DstNet = new IpAddress2();
                routingItem.DstNet.IPstring = _model.Routing_Table[i].Dst_net.IPstring;
                routingItem.NetMask = new IpAddress2();
                routingItem.NetMask.IPstring = _model.Routing_Table[i].net_mask.IPstring;
                routingItem.Gateway = new IpAddress2();
                routingItem.Gateway.IPstring = _model.Routing_Table[i].GatewayIP.IPstring;                
                routingItem.Use = Convert.ToBoolean(_model.Routing_Table[i].use);
                // The stored interface_ value is used as an index into the item's InterfaceList,
                // so a value past the list's end throws.
                routingItem.Interface = routingItem.InterfaceList[_model.Routing_Table[i].interface_];
				_viewModel.RoutingSettings.ListRoutingItems.Add(routingItem);
            }
        }
        public virtual void ModelToVModelNetWorkReserving()
        {
            // Enable_Lan2 is taken as the LAN mode number unchanged.
            _viewModel.NetWorkLans.LanMode = (Int32)_model.EnableDisable.Enable_Lan2;
        }
        /// <summary>
        /// MyIP runs first because it creates or clears NetWorkLans, which the reserving step
        /// writes into.
        /// </summary>
        public virtual void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
            ModelToVModelRouting();
            ModelToVModelNetWorkReserving();
        }

        public virtual void ModelToVModelUartBaudrate(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.Baudrate = uart_rom.baudrate;
        }
        public virtual void ModelToVModelUartParity(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            // Maps the two option bits to DeviceParityEnum values: parity disabled gives 0,
            // enabled with even_parity set gives 1, and enabled with even_parity clear gives 2.
            AsyncPort.Parity = (DeviceParityEnum)(Convert.ToBoolean(uart_rom.option.parity_enable) ? Convert.ToBoolean(uart_rom.option.even_parity) ? 1 : 2 : 0);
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
        public virtual void ModelToVModelUart(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            ModelToVModelUartBaudrate(AsyncPort, uart_rom);
            ModelToVModelUartParity(AsyncPort, uart_rom);
            ModelToVModelUartEnableSendOnSlave(AsyncPort, uart_rom);
            ModelToVModelUartRs485Delay(AsyncPort, uart_rom);
            ModelToVModelUartRxTrg(AsyncPort, uart_rom);
        }

        /// <summary>
        /// Builds one AsyncPort per uart_roms entry. The first two are named RS-485 and the rest
        /// RS-232, numbered from 1 within each kind: index 0 gives RS-485-1, index 1 gives
        /// RS-485-2, index 2 gives RS-232-1 and index 3 gives RS-232-2.
        /// </summary>
        public virtual void ModelToVModelUarts()
        {            
            if (reCreate) _viewModel.AsyncPorts = new AsyncPorts(_viewModel);
            _viewModel.AsyncPorts.ListAsyncPorts.Clear();
            for (var i = 0; i < _model.uart_roms.Count; i++)
            {
                var isRs485 = i < 2;
                var uart_rom = _model.uart_roms[i];
                var AsyncPort = new AsyncPort(_viewModel);
                // Ports 0 to 7 get the full 13-rate list and show the RS-485 delay and RX trigger
                // fields. Later ports get the shorter 7-rate list, and their visibility settings
                // are left as the new AsyncPort sets them. The rate list is assigned before
                // ModelToVModelUart sets Baudrate.
                if (i < 8) 
                {
                    VModelUartInitBaudrate(AsyncPort);
                    AsyncPort.RS485delayVisibly = System.Windows.Visibility.Visible;
                    AsyncPort.RxTRGVisibly = System.Windows.Visibility.Visible;
                }
                else            
                {
                    VModelUartInitBaudrateOther(AsyncPort);
                }
                ModelToVModelUart(AsyncPort, uart_rom);
                if (isRs485) AsyncPort.Name = String.Format("RS-485-{0}", i + 1);
                else AsyncPort.Name = String.Format("RS-232-{0}", i - 1);
                _viewModel.AsyncPorts.ListAsyncPorts.Add(AsyncPort);
            }
        }
        /// <summary>
        /// The full list of selectable baud rates, from 100 to 115200.
        /// </summary>
        public virtual void VModelUartInitBaudrate(AsyncPort port) 
        {
            port.BaudraeteArray = new UInt32[13] 
            {
                100    , 110    , 200    , 300    , 600,
                1200   , 2400   , 4800   , 9600   , 19200,
                38400  , 57600  , 115200 };
        }
        /// <summary>
        /// The shorter list, starting at 2400.
        /// </summary>
        public virtual void VModelUartInitBaudrateOther(AsyncPort port)
        {
            port.BaudraeteArray = new UInt32[7] {
                2400   , 4800   , 9600   , 19200,
                38400  , 57600  , 115200 };
        }

        /// <summary>
        /// Rebuilds the IEC 104 timing list with exactly two entries: index 0 from global_104eth,
        /// named Ethernet, and index 1 from global_104gprs. The list is cleared regardless of
        /// reCreate, so Channels104Settings must already exist.
        /// </summary>
        public virtual void ModelToVModelIec104() 
        {
            _viewModel.Channels104Settings.Clear();
            var iec104 = new Iec104Settings();
            iec104.Name = "Ethernet";
            iec104.K = _model.global_104eth.k;
            iec104.W = _model.global_104eth.w;
            iec104.T1 = _model.global_104eth.T1;
            iec104.T2 = _model.global_104eth.T2;
            iec104.T3 = _model.global_104eth.T3;
            _viewModel.Channels104Settings.Add(iec104);

            iec104 = new Iec104Settings();
            iec104.Name = Localization.GprsGtModule;
            iec104.K = _model.global_104gprs.k;
            iec104.W = _model.global_104gprs.w;
            iec104.T1 = _model.global_104gprs.T1;
            iec104.T2 = _model.global_104gprs.T2;
            iec104.T3 = _model.global_104gprs.T3;
            _viewModel.Channels104Settings.Add(iec104);
        }

        /// <summary>
        /// MAC_broadcast is copied through its string form into a new MAC_adr.
        /// </summary>
        public virtual void ModelToVModelUdpPortMac(UdpPort udpPort, TPORT_udp udp) 
        {
            udpPort.MAC_broadcast = new MAC_adr();
            udpPort.MAC_broadcast.MACstring = udp.MAC_broadcast.MACstring;
        }
        public virtual void ModelToVModelUdpPortVlan(UdpPort udpPort, TPORT_udp udp)
        {
            udpPort.UseVlan = Convert.ToBoolean(udp.use_vlan);
            udpPort.Vlan = udp.VLAN;
        }
        public virtual void ModelToVModelUdpPortIp(UdpPort udpPort, TPORT_udp udp)
        {
            udpPort.IP_broadcast = new IpAddress2();
            udpPort.IP_broadcast.IPstring = udp.IP_broadcast.IPstring;
        }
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
        /// Each of the four length settings is stored as a boolean, so any non-zero stored length
        /// becomes true.
        /// </summary>
        public virtual void ModelToVModelUdpPortTuning(UdpPort udpPort, TPORT_udp udp)
        {
            udpPort.LenChannelAddress = Convert.ToBoolean(udp.tuning.Len_of_chanel_adress);
            udpPort.LenAsduAddress = Convert.ToBoolean(udp.tuning.Len_of_ASDU_adress);
            udpPort.LenCOT = Convert.ToBoolean(udp.tuning.Len_of_COT);
            udpPort.LenElementAddress = Convert.ToBoolean(udp.tuning.Len_of_element_adress);
        }
        public virtual void ModelToVModelUdpPort(UdpPort udpPort, TPORT_udp udp) 
        {
            ModelToVModelUdpPortVlan(udpPort, udp);
            ModelToVModelUdpPortPortOpros(udpPort, udp);
            ModelToVModelUdpPortTuning(udpPort, udp);            
        }
        /// <summary>
        /// Always processes exactly three UDP ports, so Port_udp must have at least three entries.
        /// Each model entry is copied into a UdpPort, which is then appended in order.
        /// </summary>
        public virtual void ModelToVModelUdp()
        {
            if (reCreate) _viewModel.UdpPorts = new UdpPorts(_viewModel);
            _viewModel.UdpPorts.ListUdpPorts.Clear();
            var portCount = 3;
            for (var i = 0; i < portCount; i++)
            {
                var udp = _model.Port_udp[i];
                var udpPort = new UdpPort(_viewModel);
                if (!reCreate && i < _viewModel.UdpPorts.ListUdpPorts.Count) udpPort = _viewModel.UdpPorts.ListUdpPorts[i];
                ModelToVModelUdpPort(udpPort, udp);
                _viewModel.UdpPorts.ListUdpPorts.Add(udpPort);
            }
        }
        
        /// <summary>
        /// Chooses the label from the sign of index: a negative index gives an RS-232 label, and
        /// zero or more gives a Socket label numbered index + 1, so index 0 becomes "Socket-1".
        /// </summary>
        public virtual void ModelToVModelChannelName(Channel Channel, Thead_chanel head_chanel, Int32 index)
		{
			if (index < 0)
                Channel.InterfaceName = String.Format("RS-232-{0}", index+1);            
            else
                Channel.InterfaceName = String.Format("Socket-{0}", index + 1);            
		}
    }
}
