/*
 * Converts BKV settings between the editable view model and the device model, in both directions,
 * for the V02 layout. Both directions work on the shared _viewModel and _model fields, so the
 * view-model-to-model steps need Parse to set both fields first. The model-to-view-model steps
 * read _model and replace whole view-model sections. Parse and ModelToVModelPtp call their steps
 * through virtual calls, so a subclass can change a single step and keep the order.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.ViewModel;


namespace PeldeZa.Devices.Bkv
{
    public class BkvV2Parser : BkvV1Parser
    {
        /// <summary>
        /// Builds a fresh model from the initializer's defaults and then overwrites it section by
        /// section. Any field no step writes keeps the initializer's value.
        /// </summary>
        public override BkvModel Parse(BkvViewModel bkvViewModel, BkvInitializer initializer) 
        {
            // Both fields must be set before the steps below run, because every step reads
            // _viewModel and writes _model.
            _viewModel = bkvViewModel;
            _model = initializer.Init();
            _model.deviceInformation = _viewModel.devInfo;
            // The steps run in this fixed order, and the finished model is returned only after the
            // channels step.
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelPtp();
            VModelToModelInfoString();
            VModelToModelNetBios();
            VModelToModelIrig();
            VModelToModelIec104();
            VModelToModelTimeZone();
            VModelToModelTimeNtp();
            VModelToModelEphemeralPort();
            VModelToModelPortUarts();
            VModelToModelChannels();
            return _model;
        }

        public virtual void ModelToVModelPrp()
        {
            // The PRP section is always replaced, not updated. Any nonzero ENABLE_PRP byte turns
            // on EnablePrp; for example, 2 gives true and is written back as 1.
            _viewModel.Network.Prp = new PrpSettings(_viewModel);
            _viewModel.Network.Prp.EnablePrp = Convert.ToBoolean(_model.GlobalEnableDisable.ENABLE_PRP);
        }
        
        public virtual void ModelToVModelPtpMain()
        {
            _viewModel.Network.Ptp.Enable = Convert.ToBoolean(_model.GlobalEnableDisable.enable_PTP);
            // Finds the list entry whose Index equals the stored byte. If no entry matches,
            // FirstOrDefault leaves the selection null, and that null later makes the cast in
            // VModelToModelGlobalEnableDisableCommon throw.
            _viewModel.Network.Ptp.DelayMechanism = _viewModel.Network.Ptp.ListDelayMechanism
                .Where(p => p.Index == _model.GlobalEnableDisable.Enable_P2P_ptp).FirstOrDefault();
            _viewModel.Network.Ptp.StepType = _viewModel.Network.Ptp.ListStepType
                .Where(p => p.Index == _model.GlobalEnableDisable.two_step_PTP).FirstOrDefault();
        }

        public virtual void ModelToVModelPtpLan(PtpLanSettings ptpVM, TPTP_adj ptpM)
        {
            ptpVM.Domain = ptpM.Domein;
            ptpVM.DelayReqInterval = ptpVM.ListAnnounceInterval.Where(p => p.Index == (byte) ptpM.logDelayReqInterval).FirstOrDefault();
            // The signed log2 value is cast to byte before the lookup; in an unchecked context, -2
            // becomes 254, so the list entry needs Index 254 to be found.
            ptpVM.AnnounceInterval = ptpVM.ListAnnounceInterval
                .Where(p => p.Index == (byte)ptpM.log2_Annonce_interv).FirstOrDefault();
            ptpVM.SyncInterval = ptpVM.ListSyncInterval.Where(p => p.Index == (byte)ptpM.log2_Sync_interv).FirstOrDefault();
            ptpVM.Priority1 = ptpM.Priority1;
            ptpVM.Priority2 = ptpM.Priority2;
            ptpVM.EnableVlan = Convert.ToBoolean(ptpM.Enable_VLAN);
            ptpVM.VID = ptpM.VID;
            ptpVM.VlanClassOfServices = ptpM.VLAN_CoS;
        }

        public virtual void ModelToVModelPtp()
        {
            // A new PtpSettings replaces the old one before ModelToVModelPtpMain fills its global
            // fields.
            _viewModel.Network.Ptp = new PtpSettings(_viewModel);
            ModelToVModelPtpMain();
            // The LANs are paired by position, so NetWorkLans needs at least as many entries as
            // PTP_adj, or indexing it throws ArgumentOutOfRangeException.
            for (int i = 0; i < _model.PTP_adj.Count; i++)
            {
                ModelToVModelPtpLan(_viewModel.Network.NetWorkLans[i].Ptp, _model.PTP_adj[i]);
            }
        }

        public override void ModelToVModelNetWork()
        {
            // The network section is rebuilt from scratch. PRP and PTP come last, so
            // ModelToVModelPtp runs after MyIP and NTP.
            _viewModel.Network = new NetworkSettings(_viewModel);
            ModelToVModelMyIP();
            ModelToVModelNtp();
            ModelToVModelPrp();
            ModelToVModelPtp();
        }

        public virtual void VModelToModelPtpLan(TPTP_adj ptpM,PtpLanSettings ptpVM)
        {
            ptpM.Domein = ptpVM.Domain;
            // A selection must exist: if AnnounceInterval is null, ?. yields null and the explicit
            // cast throws InvalidOperationException. Index 254 casts back to -2.
            // logDelayReqInterval is not written here, so it keeps the value the new TPTP_adj
            // starts with.
            ptpM.log2_Annonce_interv = (sbyte)ptpVM.AnnounceInterval?.Index;
            ptpM.log2_Sync_interv = (sbyte) ptpVM.SyncInterval?.Index;
            ptpM.Priority1 = ptpVM.Priority1;
            ptpM.Priority2 = ptpVM.Priority2;
            ptpM.Enable_VLAN = Convert.ToByte(ptpVM.EnableVlan);
            ptpM.VID = ptpVM.VID;
            ptpM.VLAN_CoS = ptpVM.VlanClassOfServices;
        }

        public virtual void VModelToModelPtp()
        {
            // The list is replaced, so PTP entries from the initializer's model are dropped.
            _model.PTP_adj = new System.Collections.Generic.List<TPTP_adj>();
            // The entry count comes from the firmware version number in the device info, read as a
            // BkvVersion, not from the number of LANs in the view model.
            for (int i = 0; i < BkvConstants.MyIP_count((BkvVersion) (int) _viewModel.deviceInfo.version.ver_proshivka); i++)
            {
                TPTP_adj ptpModelLan = new TPTP_adj();
                // Entries past the end of NetWorkLans stay as new, unfilled TPTP_adj objects. For
                // example, with a count of 2 and one LAN, entry 0 is filled and entry 1 is not.
                if (i < _viewModel.Network.NetWorkLans.Count)
                {
                    VModelToModelPtpLan(ptpModelLan,_viewModel.Network.NetWorkLans[i].Ptp);
                }
                _model.PTP_adj.Add(ptpModelLan);
            }
        }
        
        public override void VModelToModelGlobalEnableDisableCommon()
        {   
            _model.GlobalEnableDisable.send_PPS_on485iriga_port = _viewModel.Common.OutputPortSignalType;
            _model.GlobalEnableDisable.select_IRIGb_on485iriga_port = _viewModel.Common.OutputPortSignalIrigType;
            _model.GlobalEnableDisable.Synh_time_without_Satellite =
                Convert.ToByte(_viewModel.Common.SynhTimeWithoutSatellite);
            _model.GlobalEnableDisable.synh_ft3_in_local_time = _viewModel.Common.synh_ft3_in_local_time;
            // Prp may be null: the nullable bool goes to Convert.ToByte(object), which returns 0
            // for null, so a missing PRP section writes 0.
            _model.GlobalEnableDisable.ENABLE_PRP = Convert.ToByte( _viewModel.Network.Prp?.EnablePrp);
            // Ptp has no null check here, so Network.Ptp must exist before this runs.
            _model.GlobalEnableDisable.enable_PTP = Convert.ToByte(_viewModel.Network.Ptp.Enable);
            _model.GlobalEnableDisable.Enable_P2P_ptp = (byte) _viewModel.Network.Ptp.DelayMechanism?.Index;
            _model.GlobalEnableDisable.two_step_PTP = (byte) _viewModel.Network.Ptp.StepType?.Index;
        }
    }
}
