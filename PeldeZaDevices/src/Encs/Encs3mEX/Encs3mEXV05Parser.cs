/*
 * Converts Encs3mEX settings between the editable view model and the stored model, and handles
 * RSTP bridge and per-port settings on top of the conversions it inherits. VModelToModel runs the
 * view-to-model section converters in a fixed order, and the RSTP enable flag is written inside
 * the global enable/disable step. ModelToVModelNetWork goes the other way and rebuilds the LAN
 * list, routing and RSTP view objects from _model.
 */
using System;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV05Parser : Encs3mEXV04Parser
    {
        public override void VModelToModel(Encs3mEXViewModel viewModel)
        {
            // VModelToModelGlobalEnableDisable replaces _model.EnableDisable with a new object, so
            // any section that writes into EnableDisable has to come after it, or its values are
            // discarded.
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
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

        public override void ModelToVModelMyIP()
        {
            // NetWorkLans is rebuilt first when reCreate is set, because the main LAN settings are
            // written into it right after.
            if (reCreate)
            {
                _viewModel.NetWorkLans = new NetWorkLans(_viewModel);
            }
            ModelToVModelNetWorkMain();
            // The list is refilled with one NetWorkLan per MyIP entry, so the view shows as many
            // LANs as the model holds addresses.
            _viewModel.NetWorkLans.ListNetWorkLans.Clear();
            for (int i = 0; i < _model.MyIP.Count; i++)
            {
                var Lan = new NetWorkLan(_viewModel);
                ModelToVModelNetWorkLan(i, Lan);
                _viewModel.NetWorkLans.ListNetWorkLans.Add(Lan);
            }
        }



        public virtual void ModelToVModelRstpPort(TRSTPPortConfig portCfg, RstpPort port)
        {
            port.PathCost = portCfg.pathCost;
            port.AutoCost = Convert.ToBoolean(portCfg.autoCost);
            port.Priority = Convert.ToByte(portCfg.priority);
            port.PointToPoint = Convert.ToByte(portCfg.P2P);
            // Both edge flags are packed into one value: adminEdge 1 and autoEdge 1 give 1 + (1 <<
            // 1) = 3, and adminEdge 0 with autoEdge 1 gives 2.
            port.Edge = Convert.ToByte(portCfg.adminEdge + (portCfg.autoEdge << 1));
        }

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
            // Ports are rebuilt with one RstpPort per stored port config, so none are left over
            // from an earlier load.
            _viewModel.RstpSettings.RstpPorts.Clear();
            for (int i = 0; i < _model.rstpcfg.portConfig.Count; i++)
            {
                var port = new RstpPort(_viewModel);
                ModelToVModelRstpPort(_model.rstpcfg.portConfig[i], port);
                _viewModel.RstpSettings.RstpPorts.Add(port);
            }
        }

        public override void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
            ModelToVModelRouting();
            ModelToVModelRstp();
        }

        public virtual void VModelToModelGlobalEnable_Rstp()
        {
            _model.EnableDisable.MYIP_ENABLE_RSTP = Convert.ToByte(Encs3mEXFeatures.NetWork_IsRstpEnable(_viewModel));
        }

        public override void VModelToModelGlobalEnableDisable()
        {
            // A new TGlobalEnableDisable stops flags from an earlier conversion from carrying
            // over; the helpers then fill it, with the Main step last.
            _model.EnableDisable = new TGlobalEnableDisable();
            VModelToModelGlobalEnableDisableTime();
            VModelToModelGlobalEnableDisableReserving();
            VModelToModelGlobalEnable_Lan();
            VModelToModelGlobalEnable_Rstp();
            VModelToModelGlobalEnableDisableMain();
        }

        public virtual void VModelToModelRstpPort(TRSTPPortConfig portCfg, RstpPort port)
        {
            portCfg.pathCost = port.PathCost;
            portCfg.autoCost = Convert.ToByte(port.AutoCost);
            portCfg.priority = port.Priority;
            portCfg.P2P = port.PointToPoint;
            // This reverses the packing in ModelToVModelRstpPort: Edge 3 gives adminEdge 1 and
            // autoEdge 1, Edge 2 gives adminEdge 0 and autoEdge 1, and the masks drop any higher
            // bits.
            portCfg.adminEdge = Convert.ToByte(port.Edge & 0x01);                            // admin_edge at 0 bit
            portCfg.autoEdge = Convert.ToByte((port.Edge >> 1) & 0x01);                      // auto_edge at 1 bit 
        }

        public virtual void VModelToModelRstp()
        {
            _model.rstpcfg = new TRSTPConfig();
            // With no RstpSettings, the model keeps the default-constructed config.
            if (_viewModel.RstpSettings != null)
            {
                _model.rstpcfg.bridgePriority = _viewModel.RstpSettings.BridgePriority;
                _model.rstpcfg.helloTime = _viewModel.RstpSettings.HelloTime;
                _model.rstpcfg.forwardingDelay = _viewModel.RstpSettings.ForwardingDelay;
                _model.rstpcfg.maxAge = _viewModel.RstpSettings.MaxAge;
                _model.rstpcfg.txHoldCount = _viewModel.RstpSettings.TxHoldCount;
                _model.rstpcfg.portConfig.Clear();
                // At most four ports are stored: six view ports yield four entries, two yield two,
                // and missing slots are not padded.
                for (int i = 0; i < 4; i++)
                {
                    if (i < _viewModel.RstpSettings.RstpPorts.Count)
                    {
                        var portCfg = new TRSTPPortConfig();
                        VModelToModelRstpPort(portCfg, _viewModel.RstpSettings.RstpPorts[i]);
                        _model.rstpcfg.portConfig.Add(portCfg);
                    }
                }
            }
        }

    }
}
