/*
 * Copies device settings between the stored model (_model) and the editable view model
 * (_viewModel), in both directions. The IEC 61850 data sets, reports and GOOSE publishers go from
 * model to view model. Version, IP addresses, global enable flags, Ethernet, routing, IEC 104
 * globals, channel headers and UART options go from view model to model. The shared reCreate flag
 * decides whether containers and nested objects are newly constructed, or whether existing ones
 * are reused and their lists cleared. Data sets must be rebuilt before reports and GOOSE
 * publishers, because those look up their DataSet by position in ListDataSets.
 */
using PeldeZa.Devices.Enmu.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {
        /// <summary>
        /// Rebuilds ListDataSets from _model.Iec61850.DataSets. When reCreate is false, it reuses
        /// the DataSets container built on an earlier reCreate pass and only clears its list, so
        /// that container must already exist.
        /// </summary>
        public virtual void ModelToVModelIec61850DataSets()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.DataSets = new ViewModel.Iec61850.DataSetsClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.DataSets.ListDataSets = new System.Collections.ObjectModel.ObservableCollection<ViewModel.Iec61850.DataSet>();
            }
            _viewModel.Iec61850Model.DataSets.ListDataSets.Clear();
            foreach (Model.TIec61850SettingsDataSet dsModel in _model.Iec61850.DataSets)
            {
                // Trailing data sets with no parameters are left out of ListDataSets; an empty set
                // before a filled one keeps its place, so positions in that list match the stored list.
                if (dsModel.Parameters.Count == 0 && _model.Iec61850.DataSets.SkipWhile(d => d != dsModel).Skip(1).All(d => d.Parameters.Count == 0)) continue;
                // Example: stored sets A(2 parameters), B(0), C(3), D(0), E(0) give list entries
                // A, B, C at positions 0, 1, 2. D and E are dropped because every set after each
                // of them is empty.
                ViewModel.Iec61850.DataSet ds = new ViewModel.Iec61850.DataSet(dsModel.Name, _viewModel.Iec61850Model);
                // The helper fills the new entry from the stored set before the entry is added to
                // the list.
                ModelToVModelIec61850DataSet(dsModel, ds);
                _viewModel.Iec61850Model.DataSets.ListDataSets.Add(ds);
            }
        }

        /// <summary>
        /// Copies each optional-field flag one to one into an existing OptFlds instance.
        /// ModelToVModelIec61850Report creates that instance first when reCreate is set.
        /// </summary>
        public virtual void ModelToVModelIec61850ReportOptFlds(Model.TIec61850SettingsOptFlds optFldsM, ViewModel.Iec61850.OptFlds optFldsVM)
        {
            optFldsVM.segmentation = optFldsM.segmentation;
            optFldsVM.conf_revision = optFldsM.conf_revision;
            optFldsVM.entryID = optFldsM.entryID;
            optFldsVM.buffer_overflow = optFldsM.buffer_overflow;
            optFldsVM.data_reference = optFldsM.data_reference;
            optFldsVM.data_set_name = optFldsM.data_set_name;
            optFldsVM.reason_for_inclusion = optFldsM.reason_for_inclusion;
            optFldsVM.report_time_stamp = optFldsM.report_time_stamp;
            optFldsVM.sequence_number = optFldsM.sequence_number;
        }

        /// <summary>
        /// Copies the five trigger-option flags one to one into an existing TrgOps instance,
        /// created by the caller when reCreate is set.
        /// </summary>
        public virtual void ModelToVModelIec61850ReportTrgOps(Model.TIec61850SettingsTrgOps trgOpsM, ViewModel.Iec61850.TrgOps trgOpsVM)
        {
            trgOpsVM.general_interrogation = trgOpsM.general_interrogation;
            trgOpsVM.integrity = trgOpsM.integrity;
            trgOpsVM.data_update = trgOpsM.data_update;
            trgOpsVM.quality_change = trgOpsM.quality_change;
            trgOpsVM.data_change = trgOpsM.data_change;
        }
        /// <summary>
        /// Maps one stored report onto a view-model report. The logical device, logical node and
        /// data set are resolved against lists already held by the view model; everything else is
        /// copied directly.
        /// </summary>
        public virtual void ModelToVModelIec61850Report(Model.TIec61850SettingsReport reportM, ViewModel.Iec61850.Report reportVM)
        {
            // reportM.Ld is used directly as a position in ListLd, not as a search key.
            reportVM.Ld = reportVM.ListLd[reportM.Ld];
            // Picks the first node whose LnType, cast to byte, equals reportM.Ln and whose
            // InstanceID equals reportM.Ln_i. For example, Ln 5 with Ln_i 2 needs a node of type
            // value 5 and instance 2. If no node matches, Ln becomes null.
            reportVM.Ln = reportVM.ListLn.Select(l => (ViewModel.Iec61850.LogicalNode)l).Where(l => (byte)l.LnType == reportM.Ln && l.InstanceID == reportM.Ln_i).FirstOrDefault();
            reportVM.IsBuffered = reportM.IsBuffered;
            reportVM.Name = reportM.Name;
            reportVM.RptID = reportM.RptID;
            // The stored DataSet is a position in ListDataSets. Trailing empty sets are dropped
            // from that list, so an index past its end leaves reportVM.DataSet as it was. With
            // three entries, index 4 is skipped.
            if (reportM.DataSet < _viewModel.Iec61850Model.DataSets.ListDataSets.Count)
            {
                reportVM.DataSet = _viewModel.Iec61850Model.DataSets.ListDataSets[reportM.DataSet];
            }
            // Without reCreate, the existing OptFlds object is overwritten in place. The same
            // holds for TrgOps below.
            if (reCreate)
            {
                reportVM.OptFlds = new ViewModel.Iec61850.OptFlds();
            }
            ModelToVModelIec61850ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);
            if (reCreate)
            {
                reportVM.TrgOps = new ViewModel.Iec61850.TrgOps();
            }
            ModelToVModelIec61850ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);
            reportVM.ConfRev = reportM.ConfRev;
            reportVM.IntgPd = reportM.IntgPd;
        }

        /// <summary>
        /// Clears ListReports and adds one view-model report per stored report, in stored order. It
        /// must run after ModelToVModelIec61850DataSets so that the DataSet indexes resolve against
        /// the current list.
        /// </summary>
        public virtual void ModelToVModelIec61850Reports()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.Reports = new ViewModel.Iec61850.ReportClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.Reports.ListReports = new System.Collections.ObjectModel.ObservableCollection<ViewModel.Iec61850.Report>();
            }
            _viewModel.Iec61850Model.Reports.ListReports.Clear();
            foreach (Model.TIec61850SettingsReport reportM in _model.Iec61850.Reports)
            {
                ViewModel.Iec61850.Report report = new ViewModel.Iec61850.Report(_viewModel.Iec61850Model);
                ModelToVModelIec61850Report(reportM, report);
                _viewModel.Iec61850Model.Reports.ListReports.Add(report);
            }
        }

        /// <summary>
        /// Copies the VLAN tag fields VID, CFI and user priority into an existing VLAN_TCI object.
        /// </summary>
        public virtual void ModelToVModelIec61850GooosePublisherDstAddressVLAN(Model.TIec61850SettingsVlanTci vlanM, ViewModel.Iec61850.VLAN_TCI vlanVM)
        {
            vlanVM.VID = vlanM.VID;
            vlanVM.CFI = vlanM.CFI;
            vlanVM.User_priority = vlanM.User_priority;
        }

        /// <summary>
        /// Only the first two bytes of the stored address, Addr[0] and Addr[1], are copied, into
        /// Octet5 and Octet6. Addr must hold at least two elements.
        /// </summary>
        public virtual void ModelToVModelIec61850GooosePublisherDstAddress(Model.TIec61850SettingsDstAddress dstAddressM, ViewModel.Iec61850.DstAddress dstAddressVM)
        {
            dstAddressVM.Octet5 = dstAddressM.Addr[0];
            dstAddressVM.Octet6 = dstAddressM.Addr[1];
            if (reCreate)
            {
                dstAddressVM.VLAN = new ViewModel.Iec61850.VLAN_TCI();
            }
            ModelToVModelIec61850GooosePublisherDstAddressVLAN(dstAddressM.VLAN, dstAddressVM.VLAN);
            dstAddressVM.APPID = dstAddressM.APPID;
        }

        /// <summary>
        /// Maps one stored GOOSE control block. EthPort is the first port whose Index equals
        /// EthIndex, or null when none matches. Ld is taken by position, as for reports.
        /// </summary>
        public virtual void ModelToVModelIec61850GooosePublisher(Model.TIec61850SettingsGooosePublisher gooseM, ViewModel.Iec61850.GoosePublisher gooseVM)
        {
            gooseVM.EthPort = gooseVM.ListEthPorts.Where(p => p.Index == gooseM.EthIndex).FirstOrDefault();
            gooseVM.Ld = gooseVM.ListLd[gooseM.Ld];
            gooseVM.Enable = gooseM.Enable;
            gooseVM.Name = gooseM.Name;
            gooseVM.GoID = gooseM.GoID;
            // Same rule as for reports: an index at or beyond the length of ListDataSets leaves
            // the current DataSet unchanged.
            if (gooseM.DataSet < _viewModel.Iec61850Model.DataSets.ListDataSets.Count)
            {
                gooseVM.DataSet = _viewModel.Iec61850Model.DataSets.ListDataSets[gooseM.DataSet];
            }
            gooseVM.ConfRev = gooseM.ConfRev;
            if (reCreate)
            {
                gooseVM.DstAddress = new ViewModel.Iec61850.DstAddress();
            }
            ModelToVModelIec61850GooosePublisherDstAddress(gooseM.DstAddress, gooseVM.DstAddress);
        }

        /// <summary>
        /// Copies the four publisher timers T0 to T3, then rebuilds ListGoosePublishers with one
        /// entry per stored control block in GoCBs, in stored order.
        /// </summary>
        public virtual void ModelToVModelIec61850GoosePublishers()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.GoosePublishers = new ViewModel.Iec61850.GoosePublisherClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers = new System.Collections.ObjectModel.ObservableCollection<ViewModel.Iec61850.GoosePublisher>();
            }
            _viewModel.Iec61850Model.GoosePublishers.T0 = _model.Iec61850.GoosePublishers.TimerT0;
            _viewModel.Iec61850Model.GoosePublishers.T1 = _model.Iec61850.GoosePublishers.TimerT1;
            _viewModel.Iec61850Model.GoosePublishers.T2 = _model.Iec61850.GoosePublishers.TimerT2;
            _viewModel.Iec61850Model.GoosePublishers.T3 = _model.Iec61850.GoosePublishers.TimerT3;
            _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Clear();
            foreach (Model.TIec61850SettingsGooosePublisher goseM in _model.Iec61850.GoosePublishers.GoCBs)
            {
                ViewModel.Iec61850.GoosePublisher gose = new ViewModel.Iec61850.GoosePublisher(_viewModel.Iec61850Model);
                ModelToVModelIec61850GooosePublisher(goseM, gose);
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Add(gose);
            }
        }

        /// <summary>
        /// Entry point for the IEC 61850 part. With reCreate, a fresh Iec61850Model is built from
        /// the passed viewModel and stored on _viewModel. Common, MMS and model settings are mapped
        /// first; data sets, reports and publishers follow only when logical-device settings exist.
        /// </summary>
        public virtual void ModelToVModelIec61850(ViewModel.EnmuViewModel viewModel)
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model = new ViewModel.Iec61850.Iec61850Model(viewModel);
            }
            // When the stored model has no IEC 61850 section, the method returns before any lists
            // are touched. After reCreate, that leaves a freshly constructed, unfilled
            // Iec61850Model.
            if (_model.Iec61850 == null) return;
            ModelToVModelIec61850Common();
            ModelToVModelIec61850Mms();
            ModelToVModelIec61850Model();
            // A null Ld_Settings makes the lifted comparison false, so a null list and an empty
            // list both take the clearing branch.
            if (_model.Iec61850.Model.Ld_Settings?.Count > 0)
            {
                // The order is required: reports and publishers resolve their DataSet against the
                // list built here.
                ModelToVModelIec61850DataSets();
                ModelToVModelIec61850Reports();
                ModelToVModelIec61850GoosePublishers();
            }
            else
            {
                // Empties the three lists instead of rebuilding them. Their containers must
                // already exist from an earlier reCreate pass or from the constructor.
                _viewModel.Iec61850Model.DataSets.ListDataSets.Clear();
                _viewModel.Iec61850Model.Reports.ListReports.Clear();
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Clear();
            }
        }

        /// <summary>
        /// Takes deviceInfo from the view model, then overwrites version and DeviceID from
        /// deviceInformation, so the deviceInformation values take precedence.
        /// </summary>
        public virtual void VModelToModelVersion()
        {
            _model.deviceInfo = _viewModel.deviceInfo;
            _model.deviceInfo.version = _viewModel.deviceInformation.firmwareVersion;
            _model.deviceInfo.DeviceID = _viewModel.deviceInformation.deviceId;
            _model.SerialNumber = _viewModel.deviceInformation.serialNumber;
        }

        /// <summary>
        /// Always produces exactly three entries. A LAN that is missing from the view model gets a
        /// default IpAddress2 with IPstring unset. For example, two LANs give two copied addresses
        /// plus one empty one.
        /// </summary>
        public virtual void VModelToModelMyIP()
        {
            _model.MyIP = new List<IpAddress2>();
            for (int i = 0; i < 3; i++)
            {
                IpAddress2 ip = new IpAddress2();
                if (_viewModel.NetWorkLans.ListNetWorkLans.Count > i)
                {
                    ip.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[i].MyIP.IPstring;
                }
                _model.MyIP.Add(ip);
            }
        }

        /// <summary>
        /// The TimeSource enum value is stored as its byte value.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableTime()
        {
            _model.EnableDisable.select_GPS_104 = (byte)_viewModel.Common.TimeSource;
        }

        /// <summary>
        /// Reads LAN entries 0, 1 and 2 without a count check, so ListNetWorkLans must hold at
        /// least three entries. Each boolean becomes 1 or 0 in the numbered field for that LAN.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableMain()
        {
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableNetBiosName);
                    _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].DefaultNetBiosName);
                    _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableDHCP);
                }
                else if (i == 1)
                {
                    _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableNetBiosName);
                    _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].DefaultNetBiosName);
                    _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableDHCP);
                }
                else if (i == 2)
                {
                    _model.EnableDisable.IP_ENABLE_NBNS3 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableNetBiosName);
                    _model.EnableDisable.IP_DEFAULT_NAME3 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].DefaultNetBiosName);
                    _model.EnableDisable.IP_ENABLE_DHCP3 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableDHCP);
                }
            }
        }

        /// <summary>
        /// The boolean returned by EnmuFeatures.NetWork_IsPrpEnable for argument 0 is stored as 1
        /// or 0.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableReserving()
        {
            _model.EnableDisable.Enable_PRP = Convert.ToByte(ViewModel.EnmuFeatures.NetWork_IsPrpEnable(_viewModel, 0));
        }

        /// <summary>
        /// Replaces EnableDisable with a new object, so any field not written by the three helpers
        /// returns to its default. The helpers run in the order time, main, then reserving.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisable()
        {
            _model.EnableDisable = new Model.TGlobalEnableDisable();
            VModelToModelGlobalEnableDisableTime();
            VModelToModelGlobalEnableDisableMain();
            VModelToModelGlobalEnableDisableReserving();
        }

        public virtual void VModelToModelPassword()
        {
            _model.password = _viewModel.Common.Password;
        }

        public virtual void VModelToModelInfoString()
        {
            _model.info_string = _viewModel.Common.Info;
        }

        /// <summary>
        /// Always builds three entries, each with its own new SubnetMask and GatewayIP. Entries
        /// with no matching LAN keep those empty addresses and the default nb_name_lan.
        /// </summary>
        public virtual void VModelToModelEthernetDefine()
        {
            _model.ethernet_define = new List<Model.Tethernet_define>();
            for (int i = 0; i < 3; i++)
            {
                _model.ethernet_define.Add(new Model.Tethernet_define());
                _model.ethernet_define[i].SubnetMask = new IpAddress2();
                _model.ethernet_define[i].GatewayIP = new IpAddress2();
                if (i < _viewModel.NetWorkLans.ListNetWorkLans.Count)
                {
                    // A null Subnet or Gateway on a LAN leaves the freshly created empty address
                    // in place instead of failing.
                    if (_viewModel.NetWorkLans.ListNetWorkLans[i].Subnet != null)
                    {
                        _model.ethernet_define[i].SubnetMask.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[i].Subnet.IPstring;
                    }
                    if (_viewModel.NetWorkLans.ListNetWorkLans[i].Gateway != null)
                    {
                        _model.ethernet_define[i].GatewayIP.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[i].Gateway.IPstring;
                    }
                    _model.ethernet_define[i].nb_name_lan = _viewModel.NetWorkLans.ListNetWorkLans[i].NetBiosName;
                }
            }
        }

        /// <summary>
        /// With no routing settings, it returns before touching Routing_Table, so the previously
        /// stored table is kept. Otherwise it always writes 16 entries, and entries with no
        /// matching routing item get empty addresses and default values.
        /// </summary>
        public virtual void VModelToModelRouting()
        {
            if (_viewModel.RoutingSettings == null) return;
            _model.Routing_Table = new List<Model.TRouting_Table>();
            for (int i = 0; i < 16; i++)
            {
                _model.Routing_Table.Add(new Model.TRouting_Table());
                _model.Routing_Table[i].Dst_net = new IpAddress2();
                _model.Routing_Table[i].net_mask = new IpAddress2();
                _model.Routing_Table[i].GatewayIP = new IpAddress2();
                if (i < _viewModel.RoutingSettings.ListRoutingItems.Count)
                {
                    _model.Routing_Table[i].Dst_net.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].DstNet.IPstring;
                    _model.Routing_Table[i].net_mask.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].NetMask.IPstring;
                    _model.Routing_Table[i].GatewayIP.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].Gateway.IPstring;
                    _model.Routing_Table[i].use = Convert.ToByte(_viewModel.RoutingSettings.ListRoutingItems[i].Use);
                    // The interface is stored as its position in InterfaceList. For example, with
                    // [A, B, C] and C selected, 2 is stored. A selection not found in the list
                    // gives -1, which is stored as 0.
                    int ifaceIndex = _viewModel.RoutingSettings.ListRoutingItems[i].InterfaceList.IndexOf(_viewModel.RoutingSettings.ListRoutingItems[i].Interface);
                    _model.Routing_Table[i].interface_ = (byte)(ifaceIndex < 0 ? 0 : ifaceIndex);
                }
            }
        }

        /// <summary>
        /// Entry 0 of Channels104Settings feeds the Ethernet globals and entry 1 feeds the GPRS
        /// globals, so the list needs at least two entries. The K, W and T1 to T3 values are copied
        /// unchanged.
        /// </summary>
        public virtual void VModelToModelIec104()
        {
            _model.global_104eth = new Model.Iec104Global();
            _model.global_104eth.KFactor = _viewModel.Channels104Settings[0].K;
            _model.global_104eth.WFactor = _viewModel.Channels104Settings[0].W;
            _model.global_104eth.Timeout1 = _viewModel.Channels104Settings[0].T1;
            _model.global_104eth.Timeout2 = _viewModel.Channels104Settings[0].T2;
            _model.global_104eth.Timeout3 = _viewModel.Channels104Settings[0].T3;
            _model.global_104gprs = new Model.Iec104Global();
            _model.global_104gprs.KFactor = _viewModel.Channels104Settings[1].K;
            _model.global_104gprs.WFactor = _viewModel.Channels104Settings[1].W;
            _model.global_104gprs.Timeout1 = _viewModel.Channels104Settings[1].T1;
            _model.global_104gprs.Timeout2 = _viewModel.Channels104Settings[1].T2;
            _model.global_104gprs.Timeout3 = _viewModel.Channels104Settings[1].T3;
        }

        /// <summary>
        /// Copies the start and end of the ephemeral port range unchanged.
        /// </summary>
        public virtual void VModelToModelEphemeralPort()
        {
            _model.EPHEMERAL_PORT_START = _viewModel.ClientsSettings.EphemeralPortStart;
            _model.EPHEMERAL_PORT_END = _viewModel.ClientsSettings.EphemeralPortEnd;
        }

        /// <summary>
        /// Writes into head_chanel.enable, which VModelToModelChannels creates before calling. A
        /// new IP object is assigned each time, overwrite_default_port is set to 1 unconditionally,
        /// and SocketState is stored as its byte value.
        /// </summary>
        public virtual void VModelToModelChannelEthernet(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.IP = new IpAddress2();
            head_chanel.IP.IPstring = Channel.IP.IPstring;
            head_chanel.port = Channel.Port;
            head_chanel.timeout_chanel = Channel.TimeoutChannel;
            head_chanel.enable.overwrite_default_port = 1;
            head_chanel.enable.active_socket = (byte)Channel.SocketState;
        }

        /// <summary>
        /// Replaces tuning with a new Ttuning, so VModelToModelChannelIec101 must create
        /// chanel_tuning first. The channel address length is always taken from the channel. When
        /// the interface port's EnumIndex is 0, the ASDU, COT and element address lengths are
        /// forced to 1 whatever the channel holds.
        /// </summary>
        public virtual void VModelToModelChannelIec101Len(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.chanel_tuning.tuning = new Model.Ttuning();
            head_chanel.chanel_tuning.tuning.Len_of_chanel_adress = Convert.ToByte(Channel.LenChannelAddress);
            if (Channel.InterfacePort != null && Channel.InterfacePort.EnumIndex == 0)
            {
                head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = 1;
                head_chanel.chanel_tuning.tuning.Len_of_COT = 1;
                head_chanel.chanel_tuning.tuning.Len_of_element_adress = 1;
            }
            else
            {
                head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = Convert.ToByte(Channel.LenAsduAddress);
                head_chanel.chanel_tuning.tuning.Len_of_COT = Convert.ToByte(Channel.LenCOT);
                head_chanel.chanel_tuning.tuning.Len_of_element_adress = Convert.ToByte(Channel.LenElementAddress);
            }
        }

        /// <summary>
        /// Creates a new Tlink_tuning before the length helper runs, because that helper writes
        /// into chanel_tuning.
        /// </summary>
        public virtual void VModelToModelChannelIec101(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.chanel_tuning = new Model.Tlink_tuning();
            head_chanel.chanel_tuning.address_device = Channel.ChannelAddress;
            head_chanel.chanel_tuning.ASDU_address = Channel.AsduAddress;
            VModelToModelChannelIec101Len(head_chanel, Channel);
            head_chanel.enable.NetworkTime = Convert.ToByte(Channel.NT);
            head_chanel.enable.InvalidFlag = Convert.ToByte(Channel.IV);
        }

        public virtual void VModelToModelChannelAllowDirectTu(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.enable_direct_TU = Convert.ToByte(Channel.EnableDirectTu);
        }

        /// <summary>
        /// Direct TU permission goes through its own overridable method, between the TU flag and
        /// the programming flag.
        /// </summary>
        public virtual void VModelToModelChannelAllow(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.enable_TU = Convert.ToByte(Channel.EnableTU);
            VModelToModelChannelAllowDirectTu(head_chanel, Channel);
            head_chanel.enable.enable_programming = Convert.ToByte(Channel.EnableProgramming);
            head_chanel.enable.enable_synh_time = Convert.ToByte(Channel.EnableSynhTime);
            head_chanel.enable.enable_sverhadaptive = Convert.ToByte(Channel.EnableSverhadaptive);
        }

        /// <summary>
        /// A null Interface or InterfacePort is stored as 0, and so is a selection whose Index is
        /// 0.
        /// </summary>
        public virtual void VModelToModelChannelInterface(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.select_interface = Convert.ToByte(Channel.Interface != null? Channel.Interface.Index : 0);
            head_chanel.enable.Select_port = Convert.ToByte(Channel.InterfacePort != null ? Channel.InterfacePort.Index : 0);
        }

        public virtual void VModelToModelChannelProtocol(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.select_protocol = Convert.ToByte(Channel.Protocol != null? Channel.Protocol.Index : 0);
        }

        /// <summary>
        /// The three background flags are inverted on the way in. For example, DisableBackgroundTi
        /// true stores Disable_background_TI as 0, and false stores 1. The compression and adaptive
        /// polling flags are copied without inversion.
        /// </summary>
        public virtual void VModelToModelChannelAlgoritms(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.Disable_background_TI = Convert.ToByte(!Channel.DisableBackgroundTi);
            head_chanel.enable.Disable_background_TC = Convert.ToByte(!Channel.DisableBackgroundTs);
            head_chanel.enable.Enable_compress_tx_algoritm = Convert.ToByte(Channel.EnableCompressTxAlgoritm);
            head_chanel.enable.enable_adaptive_tc_oprosa = Convert.ToByte(Channel.EnableAdaptiveTsOprosa);
            head_chanel.enable.Disable_background_quality = Convert.ToByte(!Channel.DisableBackgroundQuality);
        }

        public virtual void VModelToModelChannelAddressing(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.start_adress_TC = Channel.StartAdressTs;
            head_chanel.start_adress_TI = Channel.StartAdressTi;
            head_chanel.start_adress_TC_oprosa = Channel.StartAdressTsOprosa;
            head_chanel.start_adress_TU = Channel.StartAdressTu;
            head_chanel.start_adress_SP = Channel.StartAdressSp;
        }

        public virtual void VModelToModelChannelFar(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.far_chanel_mask_AND = Convert.ToByte(Channel.FarChanelMaskAnd);
            head_chanel.enable.far_chanel_mask_OR = Convert.ToByte(Channel.FarChanelMaskOr);
        }

        /// <summary>
        /// ModbusLongSend is assigned as is, without a byte conversion.
        /// </summary>
        public virtual void VModelToModelChannelModbus(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.modbus_long_send = Channel.ModbusLongSend;
        }

        public virtual void VModelToModelChannelCutTime(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.cut_time_from_TC_ti = Convert.ToByte(Channel.CutTimeFromTsTi);
            head_chanel.enable.cut_time_from_TII_ti = Convert.ToByte(Channel.CutTimeFromTiiTi);
        }

        public virtual void VModelToModelChannelSelectAdrOutTable(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.select_adr_out_table = Channel.SelectAdrOutTable;
        }

        public virtual void VModelToModelChannelArchiveTi(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.archive_TI_chanel = Convert.ToByte(Channel.ArchiveTi);
        }

        public virtual void VModelToModelChannelDisableFastIP(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.enable.disableFastIP = Convert.ToByte(Channel.DisableFastIP);
        }

        /// <summary>
        /// Runs every per-channel helper in sequence on the same head_chanel. The Ethernet helper
        /// runs first; the IEC 101 helper creates chanel_tuning before its length step; all helpers
        /// write into the enable object the caller supplies.
        /// </summary>
        public virtual void VModelToModelChannelMain(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelProtocol(head_chanel, Channel);
            VModelToModelChannelAlgoritms(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
            VModelToModelChannelFar(head_chanel, Channel);
            VModelToModelChannelModbus(head_chanel, Channel);
            VModelToModelChannelCutTime(head_chanel, Channel);
            VModelToModelChannelSelectAdrOutTable(head_chanel, Channel);
            VModelToModelChannelArchiveTi(head_chanel, Channel);
            VModelToModelChannelDisableFastIP(head_chanel, Channel);
        }

        /// <summary>
        /// Replaces head_chanels and adds one entry per view-model channel, up to 16. The list
        /// length is the smaller of the channel count and 16, and channels beyond the sixteenth are
        /// ignored.
        /// </summary>
        public virtual void VModelToModelChannels()
        {
            _model.head_chanels = new List<Model.Thead_chanel>();
            for (int i = 0; i < 16; i++)
            {
                if (i < _viewModel.ChannelsSetting.Channels.Count)
                {
                    _model.head_chanels.Add(new Model.Thead_chanel());
                    ViewModel.Channel Channel = _viewModel.ChannelsSetting.Channels[i];
                    Model.Thead_chanel head_chanel = _model.head_chanels[i];
                    // enable must exist before VModelToModelChannelMain runs, because every helper
                    // writes into it.
                    head_chanel.enable = new Model.TEnableDisable();
                    VModelToModelChannelMain(head_chanel, Channel);
                    // Set after all helpers have run, so every saved channel ends up with
                    // disable_chanel equal to 0.
                    _model.head_chanels[i].enable.disable_chanel = 0;
                }
            }
        }

        /// <summary>
        /// The UART helpers below each write one setting into the given uart_rom or its option
        /// object. The option object must already exist.
        /// </summary>
        public virtual void VModelToModelUartBaudrate(Model.TXR16L788_config uart_rom, ViewModel.AsyncPort AsyncPort)
        {
            uart_rom.baudrate = AsyncPort.Baudrate;
        }

        public virtual void VModelToModelUartParity(Model.TXR16L788_config uart_rom, ViewModel.AsyncPort AsyncPort)
        {
            // parity_enable is 1 for any Parity whose numeric value is non-zero. even_parity is 1
            // only for Even. So Even gives 1 and 1, another non-zero value gives 1 and 0, and 0
            // gives 0 and 0.
            uart_rom.option.parity_enable = Convert.ToByte((uint)AsyncPort.Parity != 0);
            uart_rom.option.even_parity = Convert.ToByte(AsyncPort.Parity == ViewModel.DeviceParityEnum.Even);
        }

        public virtual void VModelToModelUartSynch(Model.TXR16L788_config uart_rom, ViewModel.AsyncPort AsyncPort)
        {
            uart_rom.option.send_synh_on_port = Convert.ToByte(AsyncPort.Synch);
        }

        public virtual void VModelToModelUartEnableSendOnSlave(Model.TXR16L788_config uart_rom, ViewModel.AsyncPort AsyncPort)
        {
            uart_rom.option.enable_send_on_slave = Convert.ToByte(AsyncPort.EnableSendOnSlave);
        }

        public virtual void VModelToModelUartRs485Delay(Model.TXR16L788_config uart_rom, ViewModel.AsyncPort AsyncPort)
        {
            // The RS-485 delay is copied unchanged.
            uart_rom.RS485_delay = AsyncPort.Rs485Delay;
        }

        public virtual void VModelToModelUartRxTrg(Model.TXR16L788_config uart_rom, ViewModel.AsyncPort AsyncPort)
        {
            // The receive trigger level is copied unchanged.
            uart_rom.RxTRG = AsyncPort.RxTrg;
        }
    }
}
