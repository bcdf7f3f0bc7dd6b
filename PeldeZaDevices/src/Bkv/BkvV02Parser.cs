/*
 * Converts BKV settings in both directions between the view model edited on screen and the V02
 * binary model, with PRP and PTP handled here. Parse starts from a model built by the given
 * initializer, records service info on it, then runs the VModelToModel steps in a fixed sequence.
 * ModelToVModelNetWork goes the other way: it rebuilds the network settings and fills PRP and PTP
 * from the model. Every step reads and writes the shared _viewModel and _model fields, so those
 * must be set before any single step runs. PTP data is split into a global part in
 * GlobalEnableDisable and one TPTP_adj entry per LAN.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.ViewModel;

namespace PeldeZa.Devices.Bkv
{
    public class BkvV02Parser : BkvV01Parser
    {
        public override BkvModel Parse(BkvViewModel bkvViewModel, BkvInitializer initializer)
        {
            _viewModel = bkvViewModel;
            // The model is built fresh from the initializer rather than edited in place, so any
            // field that no step below writes keeps the initializer's value.
            _model = initializer.Init();
            this.SaveServiceInfo(_model);

            {
                // устройствоИнфо 
                _model.deviceInformation = _viewModel.devInfo;

                // Версия
                VModelToModelVersion();
                // MyIP 
                VModelToModelMyIP();
                //GlobalEnableDisable
                VModelToModelGlobalEnableDisable();
                // Пароль
                VModelToModelPassword();
                // Ptp
                VModelToModelPtp();
                // Инфо строка
                VModelToModelInfoString();
                // NetBios
                VModelToModelNetBios();
                // Irig  
                VModelToModelIrig();
                // Iec104            
                VModelToModelIec104();
                // Часовой пояс
                VModelToModelTimeZone();
                // НТП
                VModelToModelTimeNtp();
                // Диапазон портов
                VModelToModelEphemeralPort();
                // COM-параметры
                VModelToModelPortUarts();
                // Входные/выходные каналы
                VModelToModelChannels();
            }

            return _model;
        }

        /// <summary>
        /// Replaces any earlier PRP settings object on every call; EnablePrp is true for any
        /// nonzero ENABLE_PRP byte, not only 1.
        /// </summary>
        public virtual void ModelToVModelPrp()
        {
            _viewModel.Network.Prp = new PrpSettings(_viewModel);
            _viewModel.Network.Prp.EnablePrp = 0 != _model.GlobalEnableDisable.ENABLE_PRP;
        }

        public virtual void ModelToVModelPtpMain()
        {
            _viewModel.Network.Ptp.Enable = 0 != _model.GlobalEnableDisable.enable_PTP;
            // Selects the list entry whose Index equals the stored byte; with no match
            // FirstOrDefault leaves the selection null, and the byte cast on write-back then
            // throws.
            _viewModel.Network.Ptp.DelayMechanism = _viewModel.Network.Ptp.ListDelayMechanism.Where(p => p.Index == _model.GlobalEnableDisable.Enable_P2P_ptp).FirstOrDefault();
            _viewModel.Network.Ptp.StepType = _viewModel.Network.Ptp.ListStepType.Where(p => p.Index == _model.GlobalEnableDisable.two_step_PTP).FirstOrDefault();
        }

        public virtual void ModelToVModelPtpLan(PtpLanSettings ptpVM, TPTP_adj ptpM)
        {
            ptpVM.Domain = ptpM.Domein;
            // The signed log2 values are cast to byte for the lookup, so a negative exponent such
            // as -1 is looked up as 255.
            ptpVM.DelayReqInterval = ptpVM.ListAnnounceInterval.Where(p => p.Index == (byte)ptpM.logDelayReqInterval).FirstOrDefault();
            ptpVM.AnnounceInterval = ptpVM.ListAnnounceInterval.Where(p => p.Index == (byte)ptpM.log2_Annonce_interv).FirstOrDefault();
            ptpVM.SyncInterval = ptpVM.ListSyncInterval.Where(p => p.Index == (byte)ptpM.log2_Sync_interv).FirstOrDefault();
            ptpVM.Priority1 = ptpM.Priority1;
            ptpVM.Priority2 = ptpM.Priority2;
            ptpVM.EnableVlan = 0 != ptpM.Enable_VLAN;
            ptpVM.VID = ptpM.VID;
            ptpVM.VlanClassOfServices = ptpM.VLAN_CoS;
        }

        public virtual void ModelToVModelPtp()
        {
            // reCreate decides whether the PTP settings object is rebuilt or the existing one is
            // updated in place.
            if (reCreate)
                _viewModel.Network.Ptp = new PtpSettings(_viewModel);

            ModelToVModelPtpMain();

            // Walks the model's entries, so NetWorkLans must already hold at least PTP_adj.Count
            // items or the indexer fails.
            for (int i = 0; i < _model.PTP_adj.Count; i++)
                this.ModelToVModelPtpLan(_viewModel.Network.NetWorkLans[i].Ptp, _model.PTP_adj[i]);
        }

        public override void ModelToVModelNetWork()
        {
            // The previous network settings are discarded. PTP is filled last, after
            // ModelToVModelMyIP, because its per-LAN loop indexes NetWorkLans.
            _viewModel.Network = new NetworkSettings(_viewModel);

            ModelToVModelMyIP();
            ModelToVModelNtp();
            ModelToVModelPrp();
            ModelToVModelPtp();
        }

        /// <summary>
        /// Writes one LAN's PTP entry; logDelayReqInterval is not set here, so it keeps the value a
        /// new TPTP_adj gives it. A null AnnounceInterval or SyncInterval makes the
        /// nullable-to-sbyte cast throw InvalidOperationException.
        /// </summary>
        public virtual void VModelToModelPtpLan(TPTP_adj ptpM, PtpLanSettings ptpVM)
        {
            ptpM.Domein = ptpVM.Domain;
            ptpM.log2_Annonce_interv = (sbyte)ptpVM.AnnounceInterval?.Index;
            ptpM.log2_Sync_interv = (sbyte)ptpVM.SyncInterval?.Index;
            ptpM.Priority1 = ptpVM.Priority1;
            ptpM.Priority2 = ptpVM.Priority2;
            ptpM.Enable_VLAN = (byte)(ptpVM.EnableVlan ? 1 : 0);
            ptpM.VID = ptpVM.VID;
            ptpM.VLAN_CoS = ptpVM.VlanClassOfServices;
        }

        public virtual void VModelToModelPtp()
        {
            _model.PTP_adj = new System.Collections.Generic.List<TPTP_adj>();
            // The list length comes from the firmware version in deviceInfo, not from the LAN
            // count. For example, a count of 2 with one LAN gives one filled entry and one default
            // TPTP_adj.
            for (int i = 0; i < BkvConstants.MyIP_count((BkvVersion)_viewModel.deviceInfo.version.ver_proshivka); i++)
            {
                var ptp = new TPTP_adj();
                if (i < _viewModel.Network.NetWorkLans.Count)
                    VModelToModelPtpLan(ptp, _viewModel.Network.NetWorkLans[i].Ptp);

                _model.PTP_adj.Add(ptp);
            }
        }
        public override void VModelToModelGlobalEnableDisableCommon()
        {
            // Only the common and PRP/PTP flags below are set; other GlobalEnableDisable fields
            // keep what the model already holds.
            _model.GlobalEnableDisable.send_PPS_on485iriga_port = _viewModel.Common.OutputPortSignalType;
            _model.GlobalEnableDisable.select_IRIGb_on485iriga_port = _viewModel.Common.OutputPortSignalIrigType;
            _model.GlobalEnableDisable.Synh_time_without_Satellite = (byte)(_viewModel.Common.SynhTimeWithoutSatellite ? 1 : 0);
            _model.GlobalEnableDisable.synh_ft3_in_local_time = _viewModel.Common.synh_ft3_in_local_time;

            // A missing Prp object counts as disabled and writes 0. Ptp, DelayMechanism and
            // StepType get no such fallback, and a null selection throws on the byte cast.
            _model.GlobalEnableDisable.ENABLE_PRP = Convert.ToByte(_viewModel.Network.Prp?.EnablePrp ?? false);
            _model.GlobalEnableDisable.enable_PTP = (byte)(_viewModel.Network.Ptp.Enable ? 1 : 0);
            _model.GlobalEnableDisable.Enable_P2P_ptp = (byte)_viewModel.Network.Ptp.DelayMechanism?.Index;
            _model.GlobalEnableDisable.two_step_PTP = (byte)_viewModel.Network.Ptp.StepType?.Index;
        }
    }
}
