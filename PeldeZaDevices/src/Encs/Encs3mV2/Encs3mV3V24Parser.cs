/*
 * Adds Ethernet-level settings to the parent parser: per-LAN addresses with NetBIOS and DHCP
 * flags, PTP, and RSTP, mapped in both directions between the _model and _viewModel fields.
 * Reading rebuilds the LAN list from the model's MyIP entries first. The PTP and RSTP steps then
 * fill per-LAN objects by position, so ModelToVModelMyIP must run before them. Writing always
 * produces two PTP slots, up to two RSTP port entries and a fresh set of global enable flags, each
 * filled from whichever LANs exist. The reCreate flag decides whether view-model containers are
 * replaced or updated in place.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V24Parser : Encs3mV3V23Parser
    {
        #region VModelToModel

        /// <summary>
        /// Runs every write step in a fixed order, starting with the version, with PTP and RSTP
        /// placed after routing. GlobalEnableDisable runs early but derives its RSTP and PRP flags
        /// from the view model, so it does not depend on the later RSTP step.
        /// </summary>
        public override void VModelToModel(Encs3mV2ViewModel viewModel)
        {
            VModelToModelVersion();

            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelPtp();
            VModelToModelRstp();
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

        #endregion

        #region ModelToVModel

        /// <summary>
        /// MyIP runs first because it clears and rebuilds ListNetWorkLans, and the RSTP and PTP
        /// steps index that list by position.
        /// </summary>
        public override void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
            ModelToVModelRouting();
            ModelToVModelRstp();
            ModelToVModelPtp();
        }

        /// <summary>
        /// Each selector is looked up by Index in its list; an index with no entry leaves the
        /// property null.
        /// </summary>
        public virtual void ModelToVModelPtpMain()
        {
            _viewModel.NetWorkLans.Ptp.Enable = Convert.ToBoolean(_model.EnableDisable.Enable_PTP);
            _viewModel.NetWorkLans.Ptp.DelayMechanism = _viewModel.NetWorkLans.Ptp.ListDelayMechanism.Where(p => p.Index == _model.EnableDisable.Enable_P2P_ptp).FirstOrDefault();
            _viewModel.NetWorkLans.Ptp.StepType = _viewModel.NetWorkLans.Ptp.ListStepType.Where(p => p.Index == _model.EnableDisable.two_step_PTP).FirstOrDefault();
        }

        public virtual void ModelToVModelPtpLan(PtpLanSettings ptpVM, TPTP_adj ptpM) 
        {
            ptpVM.Domain = ptpM.Domein;
            ptpVM.IsUnicastDelayReq = Convert.ToBoolean(ptpM.Enable_Unicast_DelReq);
            // The interval is cast to byte before the comparison, so the list's Index is matched
            // against its byte pattern. A log interval of -1 compares as 255, and
            // VModelToModelPtpLan's sbyte cast turns 255 back into -1.
            ptpVM.DelayReqInterval = ptpVM.ListDelayReqInterval.Where(p => p.Index == (byte)ptpM.logDelayReqInterval).FirstOrDefault();
            ptpVM.AnnounceInterval = ptpVM.ListAnnounceInterval.Where(p => p.Index == ptpM.Annonce_interv).FirstOrDefault();
            ptpVM.EnableVlan = Convert.ToBoolean(ptpM.Enable_VLAN);
            ptpVM.VID = ptpM.VID;
            ptpVM.VlanClassOfServices = ptpM.VLAN_CoS;
        }

        /// <summary>
        /// With reCreate set, the PTP settings object is replaced before the global fields are
        /// read; otherwise the existing one is updated. The loop assumes the LAN list built by
        /// ModelToVModelMyIP has at least as many entries as PTP_adj.
        /// </summary>
        public virtual void ModelToVModelPtp()
        {
            if (reCreate) { _viewModel.NetWorkLans.Ptp = new PtpSettings(_viewModel); }
            ModelToVModelPtpMain();
            for (int i = 0; i < _model.PTP_adj.Count; i++)
            {
                ModelToVModelPtpLan(_viewModel.NetWorkLans.ListNetWorkLans[i].Ptp, _model.PTP_adj[i]);
            }
        }

        public virtual void ModelToVModelRstpPort(TRSTPPortConfig portCfg, RstpPort port)
        {
            port.PathCost = portCfg.pathCost;
            port.AutoCost = Convert.ToBoolean(portCfg.autoCost);
            port.Priority = Convert.ToByte(portCfg.priority);
            port.PointToPoint = Convert.ToByte(portCfg.P2P);
            // Edge packs two flags, adminEdge in bit 0 and autoEdge in bit 1. Both set give 1 + (1
            // << 1) = 3, and autoEdge alone gives 2. VModelToModelRstpPort splits them the same
            // way.
            port.Edge = Convert.ToByte(portCfg.adminEdge + (portCfg.autoEdge << 1));
        }

        public virtual void ModelToVModelRstp()
        {
            // Bridge-wide priority and timers are copied first. Each port config is then paired
            // with the LAN at the same index, which must already exist in ListNetWorkLans.
            if (reCreate) { _viewModel.NetWorkLans.Rstp = new RstpSettings(); }
            _viewModel.NetWorkLans.Rstp.BridgePriority = _model.rstpcfg.bridgePriority;
            _viewModel.NetWorkLans.Rstp.HelloTime = _model.rstpcfg.helloTime;
            _viewModel.NetWorkLans.Rstp.ForwardingDelay = _model.rstpcfg.forwardingDelay;
            _viewModel.NetWorkLans.Rstp.MaxAge = _model.rstpcfg.maxAge;
            _viewModel.NetWorkLans.Rstp.TxHoldCount = _model.rstpcfg.txHoldCount;

            for (int i = 0; i < _model.rstpcfg.portConfig.Count; i++)
            {
                // With reCreate set, each LAN gets a new RstpPort before its fields are filled.
                if (reCreate) { _viewModel.NetWorkLans.ListNetWorkLans[i].Rstp = new RstpPort(_viewModel); }
                ModelToVModelRstpPort(_model.rstpcfg.portConfig[i], _viewModel.NetWorkLans.ListNetWorkLans[i].Rstp);
            }
        }

        public virtual void ModelToVModelNetWorkLan(int i, NetWorkLan Lan)
        {
            // The display name is one-based, so index 0 becomes "LAN-1". ethernet_define is
            // indexed alongside MyIP, so it needs at least as many entries. Only LANs 0 and 1 get
            // NetBIOS and DHCP flags, from the fields numbered 1 and 2; further LANs get only
            // addresses and the NetBIOS name.
            Lan.Name = string.Format("LAN-{0}", i + 1);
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
                    Lan.EnableNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS1);
                    Lan.DefaultNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME1);
                    Lan.EnableDHCP = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP1);
                    // Reserving is set only for the first LAN. When PRP and RSTP are both enabled,
                    // the RSTP check runs second, so its value is the one kept.
                    if (Convert.ToBoolean(_model.EnableDisable.Enable_PRP))
                    {
                        Lan.Reserving = Encs3mV2Features.NetWork_PrpEnable_Value(_viewModel, i);
                    }
                    if (Convert.ToBoolean(_model.EnableDisable.MYIP_ENABLE_RSTP))
                    {
                        Lan.Reserving = Encs3mV2Features.NetWork_RstpEnable_Value(_viewModel, i);
                    }
                    break;

                case 1:
                    Lan.EnableNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS2);
                    Lan.DefaultNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME2);
                    Lan.EnableDHCP = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP2);
                    break;
            }
        }

        public virtual void ModelToVModelNetWorkMain()
        {
            // When the features report that LAN mode is unavailable, the mode is forced to 1;
            // otherwise NUM_LAN is taken as stored.
            _viewModel.NetWorkLans.LanMode = !Encs3mV2Features.NetWork_IsLanModeAvailable(_viewModel) ? 1 : _model.EnableDisable.NUM_LAN;
        }

        public override void ModelToVModelMyIP()
        {
            if (reCreate) { _viewModel.NetWorkLans = new NetWorkLans(_viewModel); }
            ModelToVModelNetWorkMain();
            // The LAN list is cleared even when reCreate is false, so one new NetWorkLan is
            // created per MyIP entry and earlier LAN objects are dropped.
            _viewModel.NetWorkLans.ListNetWorkLans.Clear();
            for (int i = 0; i < _model.MyIP.Count; i++)
            {
                NetWorkLan Lan = new NetWorkLan(_viewModel);
                ModelToVModelNetWorkLan(i, Lan);
                _viewModel.NetWorkLans.ListNetWorkLans.Add(Lan);
            }
        }

        #endregion

        #region VModelToModel

        public override void VModelToModelGlobalEnableDisableMain()
        {
            // Only the first two LANs have flag fields. A missing LAN leaves its flags at the
            // defaults of the TGlobalEnableDisable created by VModelToModelGlobalEnableDisable.
            _model.EnableDisable.NUM_LAN = (byte)_viewModel.NetWorkLans.LanMode;
            for (int i = 0; i < 2; i++)
            {
                if (i < _viewModel.NetWorkLans.ListNetWorkLans.Count)
                {
                    NetWorkLan Network = _viewModel.NetWorkLans.ListNetWorkLans[i];
                    if (i == 0)
                    {
                        _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte(Network.EnableNetBiosName);
                        _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte(Network.DefaultNetBiosName);
                        _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte(Network.EnableDHCP);
                    }
                    else if (i == 1)
                    {
                        _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte(Network.EnableNetBiosName);
                        _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte(Network.DefaultNetBiosName);
                        _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte(Network.EnableDHCP);
                    }
                }
            }
        }

        public virtual void VModelToModelGlobalEnableDisablePtp()
        {
            // The delay mechanism and step type are stored as the Index of the selected list item.
            _model.EnableDisable.Enable_PTP = Convert.ToByte(_viewModel.NetWorkLans.Ptp.Enable);
            _model.EnableDisable.Enable_P2P_ptp = (byte)_viewModel.NetWorkLans.Ptp.DelayMechanism?.Index;
            _model.EnableDisable.two_step_PTP = (byte)_viewModel.NetWorkLans.Ptp.StepType?.Index;
        }

        public virtual void VModelToModelGlobalEnable_Rstp()
        {
            // The RSTP and PRP flags are derived by Encs3mV2Features from the whole view model
            // rather than read from one property.
            _model.EnableDisable.MYIP_ENABLE_RSTP = Convert.ToByte(Encs3mV2Features.NetWork_IsRstpEnable(_viewModel));
        }

        public virtual void VModelToModelGlobalEnable_Prp()
        {
            _model.EnableDisable.Enable_PRP = Convert.ToByte(Encs3mV2Features.NetWork_IsPrpEnable(_viewModel));
        }

        public override void VModelToModelGlobalEnableDisable()
        {
            // The structure is replaced first, so every flag starts at its default and each
            // following step sets only its own group of flags. These steps must therefore run
            // after this assignment.
            _model.EnableDisable = new TGlobalEnableDisable();
            VModelToModelGlobalEnableDisableTime();
            VModelToModelGlobalEnableDisableReserving();
            VModelToModelGlobalEnableDisableMain();
            VModelToModelGlobalEnableDisablePtp();
            VModelToModelGlobalEnable_Rstp();
            VModelToModelGlobalEnable_Prp();
        }

        public virtual void VModelToModelPtpLan(TPTP_adj ptpM, PtpLanSettings ptpVM)
        {
            ptpM.Domein = ptpVM.Domain;
            ptpM.Enable_Unicast_DelReq = Convert.ToByte(ptpVM.IsUnicastDelayReq);
            // Casting Index to sbyte restores a negative log interval, so Index 255 is stored as
            // -1.
            ptpM.logDelayReqInterval = (sbyte)ptpVM.DelayReqInterval?.Index;
            ptpM.Annonce_interv = (byte)ptpVM.AnnounceInterval?.Index;
            ptpM.Enable_VLAN = Convert.ToByte(ptpVM.EnableVlan);
            ptpM.VID = ptpVM.VID;
            ptpM.VLAN_CoS = ptpVM.VlanClassOfServices;
        }

        public virtual void VModelToModelPtp()
        {
            // Exactly two entries are always added. A slot with no matching LAN stays a default
            // TPTP_adj, so the list length does not depend on the LAN count.
            _model.PTP_adj = new List<TPTP_adj>();
            for (int i = 0; i < 2; i++)
            {
                TPTP_adj ptp = new TPTP_adj();
                if (i < _viewModel.NetWorkLans.ListNetWorkLans.Count) 
                { 
                    VModelToModelPtpLan(ptp, _viewModel.NetWorkLans.ListNetWorkLans[i].Ptp);
                }

                _model.PTP_adj.Add(ptp);
            }
        }

        public virtual void VModelToModelRstpPort(TRSTPPortConfig portCfg, RstpPort port)
        {
            portCfg.pathCost = port.PathCost;
            portCfg.autoCost = Convert.ToByte(port.AutoCost);
            portCfg.priority = port.Priority;
            portCfg.P2P = port.PointToPoint;
            // Masks out bit 0 for adminEdge and bit 1 for autoEdge, so Edge 2 gives adminEdge 0
            // and autoEdge 1; higher bits are dropped.
            portCfg.adminEdge = Convert.ToByte(port.Edge & 0x01);
            portCfg.autoEdge = Convert.ToByte((port.Edge >> 1) & 0x01);
        }

        public virtual void VModelToModelRstp()
        {
            // A fresh TRSTPConfig is created first and left as constructed when the view model has
            // no RSTP settings. Otherwise one port entry is added per existing LAN, at most two,
            // in LAN order.
            _model.rstpcfg = new TRSTPConfig();
            if(_viewModel.NetWorkLans.Rstp != null)
            {
                _model.rstpcfg.bridgePriority = _viewModel.NetWorkLans.Rstp.BridgePriority;
                _model.rstpcfg.helloTime = _viewModel.NetWorkLans.Rstp.HelloTime;
                _model.rstpcfg.forwardingDelay = _viewModel.NetWorkLans.Rstp.ForwardingDelay;
                _model.rstpcfg.maxAge = _viewModel.NetWorkLans.Rstp.MaxAge;
                _model.rstpcfg.txHoldCount = _viewModel.NetWorkLans.Rstp.TxHoldCount;

                // Clear empties whatever list the TRSTPConfig constructor supplied, so only the
                // entries added below remain.
                _model.rstpcfg.portConfig.Clear();
                for (int i = 0; i < 2; i++)
                {
                    if (i < _viewModel.NetWorkLans.ListNetWorkLans.Count)
                    {
                        var portCfg = new TRSTPPortConfig();
                        VModelToModelRstpPort(portCfg, _viewModel.NetWorkLans.ListNetWorkLans[i].Rstp);
                        _model.rstpcfg.portConfig.Add(portCfg);
                    }
                }
            }
        }

        #endregion

    }
}
