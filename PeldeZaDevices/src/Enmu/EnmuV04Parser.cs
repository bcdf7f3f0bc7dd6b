/*
 * Extends the version-3 parser with mapping for network LANs, RSTP and IEC 61850 control
 * references. VModelToModel writes each section of _model in a fixed order, and the global
 * enable/disable block is rebuilt from scratch before the reserving and RSTP flags are set in it.
 * In the other direction, per-LAN and per-port helpers fill freshly created view-model items. IEC
 * 61850 control nodes are resolved by matching an RTU address against the telecontrol parameter
 * list, and are written back as that address, or 0 when unset.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using static PeldeZa.Devices.Enmu.ViewModel.ChannelsSetting;
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// Every method here relies on _model, _viewModel and reCreate, which the base Parse methods
    /// set before any hook runs.
    /// </summary>
    public class EnmuV04Parser: EnmuV03Parser
    {
        

        /// <summary>
        /// Called by the base Parse(viewModel, initializer) after the initializer creates the model
        /// and it is stamped; each call fills its own section of _model.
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
            VModelToModelRstp();
            VModelToModelIec104();
            VModelToModelEphemeralPort();
            VModelToModelChannels();
            VModelToModelUarts();
            VModelToModelUdp();
            VModelToModelCommonAskTime();
            VModelToModelDevices();
            VModelToModelShiftTimeFromUtc();
            VModelToModelCommonTsStartArch();
            VModelToModelGroupTsOprosa();
            VModelToModelParameters();
            VModelToModelGroups();
            VModelToModelCoeff();
            VModelToModelIec61850();
        }

        /// <summary>
        /// Reads index i of both MyIP and ethernet_define, so both lists need at least i+1 entries.
        /// The flags come from the numbered EnableDisable fields (suffix 1 for i=0, 2 for i=1, 3
        /// for i=2), and for any other index they stay unset. Reserving is derived only for the
        /// first LAN; if PRP and RSTP are both enabled, the RSTP value is assigned last and wins.
        /// </summary>
        public virtual void ModelToVModelNetWorkLan(int i, NetWorkLan Lan)
        {
            // New address objects are created and only the strings are assigned, so view-model
            // addresses do not share the model's address objects.
            Lan.MyIP = new IpAddress2();
            Lan.MyIP.IPstring = _model.MyIP[i].IPstring;
            Lan.Subnet = new IpAddress2();
            Lan.Subnet.IPstring = _model.ethernet_define[i].SubnetMask.IPstring;
            Lan.Gateway = new IpAddress2();
            Lan.Gateway.IPstring = _model.ethernet_define[i].GatewayIP.IPstring;
            Lan.NetBiosName = _model.ethernet_define[i].nb_name_lan;
            switch (i)
            {
                case 0:
                    Lan.EnableNetBiosName = System.Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS1);
                    Lan.DefaultNetBiosName = System.Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME1);
                    Lan.EnableDHCP = System.Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP1);
                    if (System.Convert.ToBoolean(_model.EnableDisable.Enable_PRP))
                    {
                        Lan.Reserving = EnmuFeatures.NetWork_PrpEnable_Value(_viewModel, i);
                    }
                    if (System.Convert.ToBoolean(_model.EnableDisable.MYIP_ENABLE_RSTP))
                    {
                        Lan.Reserving = EnmuFeatures.NetWork_RstpEnable_Value(_viewModel, i);
                    }
                    break;
                case 1:
                    Lan.EnableNetBiosName = System.Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS2);
                    Lan.DefaultNetBiosName = System.Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME2);
                    Lan.EnableDHCP = System.Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP2);
                    break;
                case 2:
                    Lan.EnableNetBiosName = System.Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS3);
                    Lan.DefaultNetBiosName = System.Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME3);
                    Lan.EnableDHCP = System.Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP3);
                    break;
            }
        }
        /// <summary>
        /// The NetWorkLans container is replaced only on a full rebuild; otherwise its list is
        /// cleared and refilled with one entry per MyIP element.
        /// </summary>
        public override void ModelToVModelMyIP()
        {
          
            if (reCreate)
            {
                _viewModel.NetWorkLans = new NetWorkLans(_viewModel);
            }
            _viewModel.NetWorkLans.ListNetWorkLans.Clear();
            for (int i = 0; i < _model.MyIP.Count; i++)
            {
                NetWorkLan Lan = new NetWorkLan(_viewModel);
                ModelToVModelNetWorkLan(i, Lan);
                _viewModel.NetWorkLans.ListNetWorkLans.Add(Lan);
            }
        }


        public override void ModelToVModelNetworkMode()
        {
            // The numeric Enable_Lan2 value is cast to int here;
            // VModelToModelGlobalEnableDisableReserving casts it back to ulong.
            _viewModel.NetWorkLans.LanMode = (int)_model.EnableDisable.Enable_Lan2;
        }


        /// <summary>
        /// Edge packs two bits, adminEdge in bit 0 and autoEdge in bit 1. For example, adminEdge 1
        /// and autoEdge 1 give 1 + (1 &lt;&lt; 1) = 3. VModelToModelRstpPort splits the value back.
        /// </summary>
        public virtual void ModelToVModelRstpPort(TRSTPPortConfig portCfg, RstpPort port)
        {
            port.PathCost = portCfg.pathCost;
            port.AutoCost = System.Convert.ToBoolean(portCfg.autoCost);
            port.Priority = System.Convert.ToByte(portCfg.priority);
            port.PointToPoint = System.Convert.ToByte(portCfg.PointToPoint);
            port.Edge = System.Convert.ToByte(portCfg.adminEdge + (portCfg.autoEdge << 1));
        }

        /// <summary>
        /// The settings object is replaced only on a full rebuild, but its port list is always
        /// rebuilt with one RstpPort per portConfig entry.
        /// </summary>
        public virtual void ModelToVModelRstp()
        {
            if (reCreate)
            {
                _viewModel.RstpSettings = new RstpSettings();
            }
            _viewModel.RstpSettings.BridgePriority = _model.rstpcfg.bridgePriority;
            _viewModel.RstpSettings.HelloTime = _model.rstpcfg.helloTime;
            _viewModel.RstpSettings.ForwardingDelay = _model.rstpcfg.forwardingDelay;
            _viewModel.RstpSettings.MaxAge = _model.rstpcfg.maxAge;
            _viewModel.RstpSettings.TxHoldCount = _model.rstpcfg.txHoldCount;
            _viewModel.RstpSettings.RstpPorts.Clear();
            for (int i = 0; i < _model.rstpcfg.portConfig.Count; i++)
            {
                RstpPort Port = new RstpPort(_viewModel);
                ModelToVModelRstpPort(_model.rstpcfg.portConfig[i], Port);
                _viewModel.RstpSettings.RstpPorts.Add(Port);
            }
        }

        public override void ModelToVModelNetWork()
        {
            // MyIP runs first because on a full rebuild it creates NetWorkLans, which
            // ModelToVModelNetworkMode then writes LanMode into.
            ModelToVModelMyIP();
            ModelToVModelRouting();
            ModelToVModelNetworkMode();
            ModelToVModelRstp();
        }

        /// <summary>
        /// Flattens all telecontrol parameters and takes the entry at position type from each
        /// ListTu (callers pass 0 for on and 1 for off). It returns the first entry whose first RTU
        /// address equals valueIndex, or null if none matches. Every ListTu needs an element at
        /// type, and every matched entry needs at least one RTU address.
        /// </summary>
        public ParameterAddressTu ModelToVModelIec61850ModelCDC_Node_GetControl(int type, ushort valueIndex)
        {
            var parameters = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            return parameters.Select(x => x.ListTu[type])
                .Where(x => x.AddressesRtu[0] == valueIndex).FirstOrDefault();
        }
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SPC nodeVM)
        {
          

            // The lookup runs once for the device and once for the value; if nothing matches, both
            // references stay null.
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);

        }

        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
           
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);

        }


        public override void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            // Unlike the GGIO nodes, the switch position node also carries the interlocking and
            // switching node names.
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
        }
        public override void VModelToModelGlobalEnableDisableReserving()
        {
            // The PRP flag is taken from the first LAN (index 0) only.
            _model.EnableDisable.Enable_PRP = System.Convert.ToByte(EnmuFeatures.NetWork_IsPrpEnable(_viewModel, 0));
            _model.EnableDisable.Enable_Lan2 = (ulong)_viewModel.NetWorkLans.LanMode;
        }
        public virtual void VModelToModelGlobalEnable_Rstp()
        {
            _model.EnableDisable.MYIP_ENABLE_RSTP = System.Convert.ToByte(EnmuFeatures.NetWork_IsRstpEnable(_viewModel));
        }
        public override void VModelToModelGlobalEnableDisable()
        {
            // Replacing the block drops any EnableDisable values the initializer produced; the
            // four writers then fill it, with RSTP last.
            _model.EnableDisable = new TGlobalEnableDisable();
            VModelToModelGlobalEnableDisableTime();
            VModelToModelGlobalEnableDisableMain();
            VModelToModelGlobalEnableDisableReserving();
            VModelToModelGlobalEnable_Rstp();
        }

        public virtual void VModelToModelRstpPort(TRSTPPortConfig portCfg, RstpPort port)
        {
            portCfg.pathCost = port.PathCost;
            portCfg.autoCost = System.Convert.ToByte(port.AutoCost);
            portCfg.priority = port.Priority;
            portCfg.PointToPoint = port.PointToPoint;
            // This reverses the packing in ModelToVModelRstpPort. For example, Edge 2 gives
            // adminEdge 0 and autoEdge 1, and any bits above bit 1 are dropped.
            portCfg.adminEdge = System.Convert.ToByte(port.Edge & 1);
            portCfg.autoEdge = System.Convert.ToByte((port.Edge >> 1) & 1);
        }

        public virtual void VModelToModelRstp()
        {
            _model.rstpcfg = new TRSTPConfig();
            // With no RSTP settings in the view model, the model keeps a default TRSTPConfig.
            if (_viewModel.RstpSettings != null)
            {
                _model.rstpcfg.bridgePriority = _viewModel.RstpSettings.BridgePriority;
                _model.rstpcfg.helloTime = _viewModel.RstpSettings.HelloTime;
                _model.rstpcfg.forwardingDelay = _viewModel.RstpSettings.ForwardingDelay;
                _model.rstpcfg.maxAge = _viewModel.RstpSettings.MaxAge;
                _model.rstpcfg.txHoldCount = _viewModel.RstpSettings.TxHoldCount;
                _model.rstpcfg.portConfig.Clear();
                // At most two ports are written: extra view-model ports are ignored, and with
                // fewer ports the list is simply shorter.
                for (int i = 0; i < 2; i++)
                {
                    if (i < _viewModel.RstpSettings.RstpPorts.Count)
                    {
                        
                        TRSTPPortConfig portCfg = new TRSTPPortConfig();
                        VModelToModelRstpPort(portCfg, _viewModel.RstpSettings.RstpPorts[i]);
                        _model.rstpcfg.portConfig.Add(portCfg);
                    }
                }
            }
        }
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SPC nodeVM)
        {
            // An unassigned on or off reference is stored as index 0.
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0;
        }


        public override void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0;
        }


        public override void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            // The node path is stored as the name and stays null when no node is chosen.
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0;
        }
    }
}
