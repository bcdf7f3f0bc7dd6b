/*
 * Converts settings in both directions between the device model and its view model. The first half
 * rebuilds the IEC 61850 view (datasets, reports, GOOSE publishers) from the model. The second
 * half writes view-model values back into model fields: device identity, IP addresses, enable
 * flags, Ethernet, routing, IEC 104 and per-channel options. The methods share the _model,
 * _viewModel and reCreate fields. When reCreate is true, new view-model containers are created
 * before filling; when it is false, the existing ones are cleared and refilled in place. Datasets
 * must be built before reports and GOOSE publishers, because those refer to datasets by position
 * in ListDataSets.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using System.Collections.Generic;
using System.Linq;
using Iec61850 = PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Описывает соответствия между модельными классами и классами ViewModel для прибора ЭНЦС3М, версия протокола 01.
    /// </summary>
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        /// <summary>
        /// Resolves a dataset entry to a node in the view model's IEC 61850 tree, or returns null.
        /// Path is split on '$': the first segment names a node of the logical device, the second
        /// is a functional-constraint short name, and the rest are walked as child names. For
        /// example, "A$ST$B$c" looks up node A, takes constraint ST, then goes A→B→c. A path with
        /// fewer than three segments, an unknown node or any missing child gives null.
        /// </summary>
        public virtual Iec61850.DataSetParameter ModelToVModelIec61850DataSetParameterFind(TIec61850SettingsDataSetParameter parameterM)
        {
            // Range check before the indexer, so an Ld past the end of ListLogicalDevices yields
            // null instead of indexing out of range.
            if (parameterM.Ld < _viewModel.Iec61850Model.Model.ListLogicalDevices.Count)
            {
                LogicalDevice ld = _viewModel.Iec61850Model.Model.ListLogicalDevices[parameterM.Ld];
                if (ld != null)
                {
                    string[] spl = parameterM.Path.Split('$');
                    if (spl.Length > 2)
                    {
                        ModelNode node = ld.Nodes.Where(n => n.Name == spl[0]).FirstOrDefault();
                        if (node != null)
                        {
                            // The constraint is found by its short description. If no constraint
                            // matches, fc stays None, and the walk below then only accepts
                            // children whose own TypeFC is None.
                            EnumDescriptor fcEnum = Iec61850.FunctionalConstrain.ListFunctionalConstrain.Where(f => f.ShortDescription == spl[1]).FirstOrDefault();
                            Iec61850.TypeFunctionalConstrain fc = Iec61850.TypeFunctionalConstrain.None;
                            if (fcEnum != null)
                            {
                                fc = (Iec61850.TypeFunctionalConstrain)fcEnum.EnumIndex;
                            }
                            // The node name and the constraint segment are consumed, so only child
                            // names remain for the loop.
                            spl = spl.Skip(2).ToArray();
                            ModelNode nodeTemp = node;
                            foreach (string name in spl)
                            {
                                // Children with TypeFC None match whatever fc is, so the walk can
                                // pass through nodes that carry no constraint.
                                nodeTemp = nodeTemp.Nodes.Where(n => n.Name == name && (n.TypeFC == fc || n.TypeFC == Iec61850.TypeFunctionalConstrain.None)).FirstOrDefault();
                                if (nodeTemp == null)
                                {
                                    return null;
                                }
                            }
                            // The parameter pairs the deepest node reached with the constraint
                            // taken from the path.
                            Iec61850.DataSetParameter parameterVM = new Iec61850.DataSetParameter(nodeTemp, fc);
                            return parameterVM;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the dataset's parameter list in model order. Entries that do not resolve are
        /// dropped silently, so the view list can be shorter than dataSetM.Parameters, and later
        /// entries then sit at lower positions.
        /// </summary>
        public virtual void ModelToVModelIec61850DataSetParameters(TIec61850SettingsDataSet dataSetM, Iec61850.DataSet dataSetVM)
        {
            if (reCreate)
            {
                dataSetVM.Nodes = new System.Collections.ObjectModel.ObservableCollection<Iec61850.DataSetParameter>();
            }
            // Clear runs in both branches, so a dataset reused without reCreate loses its old
            // parameters before the refill.
            dataSetVM.Nodes.Clear();
            foreach (TIec61850SettingsDataSetParameter parameterM in dataSetM.Parameters)
            {
                Iec61850.DataSetParameter parameter = ModelToVModelIec61850DataSetParameterFind(parameterM);
                if (parameter != null)
                {
                    dataSetVM.Nodes.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Ld is taken by position from ListLd using the model's device number. Ln is the first
        /// entry whose LnType (as a byte) and InstanceID both match the model. When nothing
        /// matches, FirstOrDefault leaves Ln at its default value.
        /// </summary>
        public virtual void ModelToVModelIec61850DataSet(TIec61850SettingsDataSet dataSetM, Iec61850.DataSet dataSetVM)
        {
            dataSetVM.Ld = dataSetVM.ListLd[dataSetM.LogicalDevice];
            dataSetVM.Ln = dataSetVM.ListLn.Select(l => (LogicalNode)l).Where(l => (byte)l.LnType == dataSetM.LogicalNode && l.InstanceID == dataSetM.LogicalNodeInstance).FirstOrDefault();
            dataSetVM.Name = dataSetM.Name;
            // Parameters are filled last, after Ld, Ln and Name are set on the dataset.
            ModelToVModelIec61850DataSetParameters(dataSetM, dataSetVM);
        }

        /// <summary>
        /// Rebuilds ListDataSets from _model.Iec61850.DataSets.
        /// </summary>
        public virtual void ModelToVModelIec61850DataSets()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.DataSets = new Iec61850.DataSetsClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.DataSets.ListDataSets = new System.Collections.ObjectModel.ObservableCollection<Iec61850.DataSet>();
            }
            _viewModel.Iec61850Model.DataSets.ListDataSets.Clear();
            // With parameter counts [2, 0, 3, 0, 0], the first three datasets are added (the empty
            // second one keeps position 1) and the last two are dropped.
            foreach (TIec61850SettingsDataSet dataSetM in _model.Iec61850.DataSets)
            {
                // Trailing datasets with no parameters are left out. An empty dataset before a
                // filled one keeps its place, so report and GOOSE indices into the stored list hold.
                if (dataSetM.Parameters.Count > 0 || _model.Iec61850.DataSets.SkipWhile(d => d != dataSetM).Skip(1).Any(d => d.Parameters.Count > 0))
                {
                    // The constructor receives the name, and ModelToVModelIec61850DataSet assigns
                    // Name again from the same model value.
                    Iec61850.DataSet dataSetVM = new Iec61850.DataSet(dataSetM.Name, _viewModel.Iec61850Model);
                    ModelToVModelIec61850DataSet(dataSetM, dataSetVM);
                    _viewModel.Iec61850Model.DataSets.ListDataSets.Add(dataSetVM);
                }
            }
        }

        /// <summary>
        /// Copies each report optional-field flag one to one from the model to the view object.
        /// </summary>
        public virtual void ModelToVModelIec61850ReportOptFlds(TIec61850SettingsOptFlds optFldsM, OptFlds optFldsVM)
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
        /// Copies each report trigger-option flag one to one.
        /// </summary>
        public virtual void ModelToVModelIec61850ReportTrgOps(TIec61850SettingsTrgOps trgOpsM, TrgOps trgOpsVM)
        {
            trgOpsVM.general_interrogation = trgOpsM.general_interrogation;
            trgOpsVM.integrity = trgOpsM.integrity;
            trgOpsVM.data_update = trgOpsM.data_update;
            trgOpsVM.quality_change = trgOpsM.quality_change;
            trgOpsVM.data_change = trgOpsM.data_change;
        }

        /// <summary>
        /// Fills one report view object from its model counterpart, following the same Ld/Ln lookup
        /// as datasets.
        /// </summary>
        public virtual void ModelToVModelIec61850Report(TIec61850SettingsReport reportM, Iec61850.Report reportVM)
        {
            reportVM.Ld = reportVM.ListLd[reportM.LogicalDevice];
            reportVM.Ln = reportVM.ListLn.Select(l => (LogicalNode)l).Where(l => (byte)l.LnType == reportM.LogicalNode && l.InstanceID == reportM.LogicalNodeInstance).FirstOrDefault();
            reportVM.IsBuffered = reportM.IsBuffered;
            reportVM.Name = reportM.Name;
            reportVM.RptID = reportM.ReportId;
            // Reports refer to datasets by position in ListDataSets, so this must run after
            // ModelToVModelIec61850DataSets. Only trailing empty datasets are skipped there, so
            // the positions match the stored list. An index past the end leaves DataSet unchanged.
            if (reportM.DataSet < _viewModel.Iec61850Model.DataSets.ListDataSets.Count)
            {
                reportVM.DataSet = _viewModel.Iec61850Model.DataSets.ListDataSets[reportM.DataSet];
            }
            // Without reCreate, the existing OptFlds and TrgOps objects are overwritten field by
            // field instead of being replaced.
            if (reCreate)
            {
                reportVM.OptFlds = new OptFlds();
            }
            ModelToVModelIec61850ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);
            if (reCreate)
            {
                reportVM.TrgOps = new TrgOps();
            }
            ModelToVModelIec61850ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);
            reportVM.ConfRev = reportM.ConfRev;
            reportVM.IntgPd = reportM.IntgPd;
        }

        /// <summary>
        /// Rebuilds ListReports with one new view object per model report, in model order. It reads
        /// ListDataSets, so ModelToVModelIec61850DataSets has to run first.
        /// </summary>
        public virtual void ModelToVModelIec61850Reports()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.Reports = new Iec61850.ReportClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.Reports.ListReports = new System.Collections.ObjectModel.ObservableCollection<Iec61850.Report>();
            }
            _viewModel.Iec61850Model.Reports.ListReports.Clear();
            foreach (TIec61850SettingsReport reportM in _model.Iec61850.Reports)
            {
                Iec61850.Report reportVM = new Iec61850.Report(_viewModel.Iec61850Model);
                ModelToVModelIec61850Report(reportM, reportVM);
                _viewModel.Iec61850Model.Reports.ListReports.Add(reportVM);
            }
        }

        /// <summary>
        /// Copies the three VLAN tag fields unchanged.
        /// </summary>
        public virtual void ModelToVModelIec61850GooosePublisherDstAddressVLAN(TIec61850SettingsVlanTci vlanM, VLAN_TCI vlanVM)
        {
            vlanVM.VID = vlanM.VID;
            vlanVM.CFI = vlanM.CFI;
            vlanVM.User_priority = vlanM.User_priority;
        }

        /// <summary>
        /// Only Addr[0] and Addr[1] are read, into Octet5 and Octet6, so Addr must hold at least
        /// two elements.
        /// </summary>
        public virtual void ModelToVModelIec61850GooosePublisherDstAddress(TIec61850SettingsDstAddress dstAddressM, DstAddress dstAddressVM)
        {
            dstAddressVM.Octet5 = dstAddressM.Addr[0];
            dstAddressVM.Octet6 = dstAddressM.Addr[1];
            if (reCreate)
            {
                // A new VLAN object is created only under reCreate; otherwise the existing one is
                // overwritten in place by the next call.
                dstAddressVM.VLAN = new VLAN_TCI();
            }
            ModelToVModelIec61850GooosePublisherDstAddressVLAN(dstAddressM.VLAN, dstAddressVM.VLAN);
            dstAddressVM.APPID = dstAddressM.APPID;
        }

        /// <summary>
        /// Fills one GOOSE publisher. Unlike reports, only the logical device is mapped and no
        /// logical node is looked up.
        /// </summary>
        public virtual void ModelToVModelIec61850GooosePublisher(TIec61850SettingsGooosePublisher gooseM, Iec61850.GoosePublisher gooseVM)
        {
            gooseVM.Ld = gooseVM.ListLd[gooseM.LogicalDevice];
            gooseVM.Enable = gooseM.Enable;
            gooseVM.Name = gooseM.Name;
            gooseVM.GoID = gooseM.GoID;
            // Same position rule as for reports: an out-of-range dataset index leaves the
            // publisher's DataSet as it was.
            if (gooseM.DataSet < _viewModel.Iec61850Model.DataSets.ListDataSets.Count)
            {
                gooseVM.DataSet = _viewModel.Iec61850Model.DataSets.ListDataSets[gooseM.DataSet];
            }
            gooseVM.ConfRev = gooseM.ConfRev;
            if (reCreate)
            {
                gooseVM.DstAddress = new DstAddress();
            }
            ModelToVModelIec61850GooosePublisherDstAddress(gooseM.DstAddress, gooseVM.DstAddress);
        }

        /// <summary>
        /// Copies the four publisher timers, then rebuilds the publisher list. TimerT0 to TimerT3
        /// map in order to heartbeat, minimum, second and maximum retransmit time.
        /// </summary>
        public virtual void ModelToVModelIec61850GoosePublishers()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.GoosePublishers = new Iec61850.GoosePublisherClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers = new System.Collections.ObjectModel.ObservableCollection<Iec61850.GoosePublisher>();
            }
            _viewModel.Iec61850Model.GoosePublishers.HeartbeatTime = _model.Iec61850.GoosePublishers.TimerT0;
            _viewModel.Iec61850Model.GoosePublishers.MinRetransmitTime = _model.Iec61850.GoosePublishers.TimerT1;
            _viewModel.Iec61850Model.GoosePublishers.SecondRetransmitTime = _model.Iec61850.GoosePublishers.TimerT2;
            _viewModel.Iec61850Model.GoosePublishers.MaxRetransmitTime = _model.Iec61850.GoosePublishers.TimerT3;
            _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Clear();
            foreach (TIec61850SettingsGooosePublisher goose in _model.Iec61850.GoosePublishers.GoCBs)
            {
                Iec61850.GoosePublisher gooseVM = new Iec61850.GoosePublisher(_viewModel.Iec61850Model);
                ModelToVModelIec61850GooosePublisher(goose, gooseVM);
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Add(gooseVM);
            }
        }

        /// <summary>
        /// Entry point of the IEC 61850 model-to-view mapping. Under reCreate, a new Iec61850Model
        /// is created from the viewModel argument and stored on _viewModel. This happens before the
        /// null check, so a model with no IEC 61850 section still ends up with a fresh, empty view.
        /// </summary>
        public virtual void ModelToVModelIec61850(Encs3mEXViewModel viewModel)
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model = new Iec61850.Iec61850Model(viewModel);
            }
            if (_model.Iec61850 == null)
            {
                return;
            }
            // Common, MMS and data-model mapping run before the lists below, because parameter
            // lookup walks the logical devices that the model mapping builds.
            ModelToVModelIec61850Common();
            ModelToVModelIec61850Mms();
            ModelToVModelIec61850Model();
            // Datasets, reports and GOOSE publishers are mapped only when at least one logical
            // device setting exists. Otherwise their three lists are only cleared.
            if ((_model.Iec61850.Model.Ld_Settings != null) && (_model.Iec61850.Model.Ld_Settings.Count > 0))
            {
                // The order is fixed: reports and GOOSE publishers index into the dataset list
                // built here.
                ModelToVModelIec61850DataSets();
                ModelToVModelIec61850Reports();
                ModelToVModelIec61850GoosePublishers();
            }
            else
            {
                _viewModel.Iec61850Model.DataSets.ListDataSets.Clear();
                _viewModel.Iec61850Model.Reports.ListReports.Clear();
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Clear();
            }
        }

        #region VModelToModel

        /// <summary>
        /// Copies the whole deviceInfo from the view model first, then overwrites version and
        /// DeviceID from deviceInformation, so those two values take precedence over the ones in
        /// deviceInfo.
        /// </summary>
        public virtual void VModelToModelVersion()
        {
            _model.deviceInfo = _viewModel.deviceInfo;
            _model.deviceInfo.version = _viewModel.deviceInformation.firmwareVersion;
            _model.deviceInfo.DeviceID = _viewModel.deviceInformation.deviceId;
            _model.SerialNumber = _viewModel.deviceInformation.serialNumber;
        }

        /// <summary>
        /// Produces exactly Num_Ethernet entries for the settings version. For example, with 2
        /// interfaces but one configured LAN, the second entry stays a default IpAddress2.
        /// </summary>
        public virtual void VModelToModelMyIP()
        {
            _model.MyIP = new List<IpAddress2>();
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion); i++)
            {
                IpAddress2 ipAdr = new IpAddress2();
                if (_viewModel.NetWorkLans.ListNetWorkLans.Count > i)
                {
                    ipAdr.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[i].MyIP.IPstring;
                }
                _model.MyIP.Add(ipAdr);
            }
        }

        /// <summary>
        /// The time-source enum goes through int to byte, so the stored value is the enum's numeric
        /// value.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableTime()
        {
            _model.EnableDisable.select_GPS_104 = (byte)(int)_viewModel.Common.TimeSource;
        }

        public virtual void VModelToModelGlobalEnableDisableReserving()
        {
            _model.EnableDisable.MAIN = System.Convert.ToByte(_viewModel.Common.MainReserving);
        }

        /// <summary>
        /// LAN 0 fills the fields ending in 1, and LAN 1 fills those ending in 2; any further
        /// interfaces are read but not stored.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableMain()
        {
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion); i++)
            {
                NetWorkLan netWorkLan = _viewModel.NetWorkLans.ListNetWorkLans[i];
                if (i == 0)
                {
                    _model.EnableDisable.IP_ENABLE_NBNS1 = System.Convert.ToByte(netWorkLan.EnableNetBiosName);
                    _model.EnableDisable.IP_DEFAULT_NAME1 = System.Convert.ToByte(netWorkLan.DefaultNetBiosName);
                    _model.EnableDisable.IP_ENABLE_DHCP1 = System.Convert.ToByte(netWorkLan.EnableDHCP);
                }
                else if (i == 1)
                {
                    _model.EnableDisable.IP_ENABLE_NBNS2 = System.Convert.ToByte(netWorkLan.EnableNetBiosName);
                    _model.EnableDisable.IP_DEFAULT_NAME2 = System.Convert.ToByte(netWorkLan.DefaultNetBiosName);
                    _model.EnableDisable.IP_ENABLE_DHCP2 = System.Convert.ToByte(netWorkLan.EnableDHCP);
                }
            }
        }

        /// <summary>
        /// Starts from a new TGlobalEnableDisable, so every flag not set by the three calls below
        /// is at its default. VModelToModelEthernetDefineMain writes Lan2Channel into this object,
        /// so it must run after this method or its value is lost.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisable()
        {
            _model.EnableDisable = new TGlobalEnableDisable();
            VModelToModelGlobalEnableDisableTime();
            VModelToModelGlobalEnableDisableReserving();
            VModelToModelGlobalEnableDisableMain();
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
        /// The LAN mode enum is stored as its numeric value widened to ulong.
        /// </summary>
        public virtual void VModelToModelEthernetDefineMain()
        {
            _model.EnableDisable.Lan2Channel = (ulong)_viewModel.NetWorkLans.LanMode;
        }

        /// <summary>
        /// Builds one ethernet_define entry per interface of the settings version. Each entry
        /// starts with fresh mask and gateway addresses, and a null Subnet or Gateway leaves the
        /// fresh one unchanged. Entries past the end of ListNetWorkLans get no NetBIOS name.
        /// </summary>
        public virtual void VModelToModelEthernetDefine()
        {
            VModelToModelEthernetDefineMain();
            _model.ethernet_define = new List<Tethernet_define>();
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion); i++)
            {
                _model.ethernet_define.Add(new Tethernet_define());
                _model.ethernet_define[i].SubnetMask = new IpAddress2();
                _model.ethernet_define[i].GatewayIP = new IpAddress2();
                if (i < _viewModel.NetWorkLans.ListNetWorkLans.Count)
                {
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
        /// Always writes 16 routing rows when RoutingSettings exists. Rows beyond ListRoutingItems
        /// keep default addresses. When RoutingSettings is null, Routing_Table is left as it was.
        /// </summary>
        public virtual void VModelToModelRouting()
        {
            if (_viewModel.RoutingSettings != null)
            {
                _model.Routing_Table = new List<TRouting_Table>();
                for (int i = 0; i < 16; i++)
                {
                    _model.Routing_Table.Add(new TRouting_Table());
                    _model.Routing_Table[i].Dst_net = new IpAddress2();
                    _model.Routing_Table[i].net_mask = new IpAddress2();
                    _model.Routing_Table[i].GatewayIP = new IpAddress2();
                    if (i < _viewModel.RoutingSettings.ListRoutingItems.Count)
                    {
                        _model.Routing_Table[i].Dst_net.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].DstNet.IPstring;
                        _model.Routing_Table[i].net_mask.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].NetMask.IPstring;
                        _model.Routing_Table[i].GatewayIP.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].Gateway.IPstring;
                        _model.Routing_Table[i].use = System.Convert.ToByte(_viewModel.RoutingSettings.ListRoutingItems[i].Use);
                        // The interface is stored as its position in InterfaceList. For example,
                        // with list [a, b, c] and b selected, the value is 1. A selection not
                        // found in the list (IndexOf gives -1) is stored as 0.
                        int selectedInterfaceIndex = _viewModel.RoutingSettings.ListRoutingItems[i]
                            .InterfaceList.IndexOf(_viewModel.RoutingSettings.ListRoutingItems[i].Interface);
                        _model.Routing_Table[i].interface_ = selectedInterfaceIndex < 0 ? (byte)0 : (byte)selectedInterfaceIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first IEC 104 channel's settings fill global_104eth. global_104gprs is reset to
        /// a new default object on every call.
        /// </summary>
        public virtual void VModelToModelIec104()
        {
            _model.global_104eth = new Iec104Settings2();
            _model.global_104eth.KFactor = _viewModel.Channels104Settings[0].KParameter;
            _model.global_104eth.WindowSize = _viewModel.Channels104Settings[0].WParameter;
            _model.global_104eth.Timeout1 = _viewModel.Channels104Settings[0].T1;
            _model.global_104eth.Timeout2 = _viewModel.Channels104Settings[0].T2;
            _model.global_104eth.Timeout3 = _viewModel.Channels104Settings[0].T3;
            _model.global_104gprs = new Iec104Settings2();
        }

        public virtual void VModelToModelTuWaitRingModem()
        {
        }

        /// <summary>
        /// Copies the ephemeral port range start and end unchanged.
        /// </summary>
        public virtual void VModelToModelEphemeralPort()
        {
            _model.EPHEMERAL_PORT_START = _viewModel.ClientsSettings.EphemeralPortStart;
            _model.EPHEMERAL_PORT_END = _viewModel.ClientsSettings.EphemeralPortEnd;
        }

        /// <summary>
        /// Writes the Ethernet part of a channel header. The IP gets a new IpAddress2,
        /// overwrite_default_port is always set to 1, and the socket state enum is stored as its
        /// numeric value.
        /// </summary>
        public virtual void VModelToModelChannelEthernet(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.IP = new IpAddress2();
            head_chanel.IP.IPstring = Channel.IP.IPstring;
            head_chanel.port = Channel.Port;
            head_chanel.timeout_chanel = Channel.TimeoutChannel;
            head_chanel.enable.overwrite_default_port = 1;
            head_chanel.enable.active_socket = (byte)(int)Channel.SocketState;
        }

        /// <summary>
        /// Stores the field lengths for an IEC 101 channel. When InterfacePort is set and its
        /// EnumIndex is 0, the ASDU, COT and element address lengths are fixed at 1. In every other
        /// case, including a null InterfacePort, they come from the channel. It writes into
        /// chanel_tuning, which VModelToModelChannelIec101 creates before calling it.
        /// </summary>
        public virtual void VModelToModelChannelIec101Len(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.chanel_tuning.tuning = new Ttuning();
            head_chanel.chanel_tuning.tuning.Len_of_chanel_adress = System.Convert.ToByte(Channel.LenChannelAddress);
            if ((Channel.InterfacePort != null) && (Channel.InterfacePort.EnumIndex == 0))
            {
                head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = 1;
                head_chanel.chanel_tuning.tuning.Len_of_COT = 1;
                head_chanel.chanel_tuning.tuning.Len_of_element_adress = 1;
            }
            else
            {
                head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = System.Convert.ToByte(Channel.LenAsduAddress);
                head_chanel.chanel_tuning.tuning.Len_of_COT = System.Convert.ToByte(Channel.LenCOT);
                head_chanel.chanel_tuning.tuning.Len_of_element_adress = System.Convert.ToByte(Channel.LenElementAddress);
            }
        }

        /// <summary>
        /// Replaces chanel_tuning with a new object, so earlier tuning values are discarded. The
        /// device and ASDU addresses are set first, then the length fields, then the
        /// network-time-sync and invert flags.
        /// </summary>
        public virtual void VModelToModelChannelIec101(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.chanel_tuning = new Tlink_tuning();
            head_chanel.chanel_tuning.address_device = Channel.ChannelAddress;
            head_chanel.chanel_tuning.ASDU_address = Channel.AsduAddress;
            VModelToModelChannelIec101Len(head_chanel, Channel);
            head_chanel.enable.NetworkTimeSync = System.Convert.ToByte(Channel.NT);
            head_chanel.enable.InvertValue = System.Convert.ToByte(Channel.IV);
        }

        public virtual void VModelToModelChannelAllowDirectTu(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.enable_direct_TU = System.Convert.ToByte(Channel.EnableDirectTu);
        }

        /// <summary>
        /// Converts each permission from the channel with Convert.ToByte into the header's enable
        /// flags; the direct-control flag is set through a separate call.
        /// </summary>
        public virtual void VModelToModelChannelAllow(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.enable_TU = System.Convert.ToByte(Channel.EnableTU);
            VModelToModelChannelAllowDirectTu(head_chanel, Channel);
            head_chanel.enable.enable_programming = System.Convert.ToByte(Channel.EnableProgramming);
            head_chanel.enable.enable_synh_time = System.Convert.ToByte(Channel.EnableSynhTime);
            head_chanel.enable.enable_sverhadaptive = System.Convert.ToByte(Channel.EnableSverhadaptive);
        }
        #endregion
    }
}
