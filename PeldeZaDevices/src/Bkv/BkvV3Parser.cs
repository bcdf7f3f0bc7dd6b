/*
 * Extends the V02 settings conversion with the fields that V03 adds. These are the PTP clock
 * source and slave mode, unicast delay requests and their own delay-request interval list, and
 * more common flags and PPS timing values. The inherited ModelToVModelPtp calls
 * ModelToVModelPtpMain and ModelToVModelPtpLan virtually, so these overrides run inside the V02
 * loop without changing it. Conversions in both directions read and write the same byte fields of
 * GlobalEnableDisable.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.ViewModel;

namespace PeldeZa.Devices.Bkv
{
    public class BkvV3Parser : BkvV2Parser
    {
        public override void ModelToVModelCommon()
        {
            // The existing Common object is reused when present, unlike the network sections,
            // which are rebuilt. So view-model fields this method does not set keep their values.
            if (_viewModel.Common == null)
                _viewModel.Common = new CommonSettings(_viewModel);
            _viewModel.Common.Info = _model.info_string;
            _viewModel.Common.Password = _model.password;
            _viewModel.Common.OutputPortSignalType = _model.GlobalEnableDisable.send_PPS_on485iriga_port;
            _viewModel.Common.OutputPortSignalIrigType = _model.GlobalEnableDisable.select_IRIGb_on485iriga_port;
            _viewModel.Common.SynhTimeWithoutSatellite = Convert
                .ToBoolean(_model.GlobalEnableDisable.Synh_time_without_Satellite);
            _viewModel.Common.synh_ft3_in_local_time = _model.GlobalEnableDisable.synh_ft3_in_local_time;
            // The stored time-zone value is turned into the view model's time-zone selection by
            // BkvFeatures.GetTimeZone.
            _viewModel.Common.TimeZone = BkvFeatures.GetTimeZone(_viewModel, _model.time_zone);
            _viewModel.Common.shift_IRIGa_from_gps_PPS = _model.shift_IRIGa_from_gps_PPS;
            _viewModel.Common.shift_CPU_PPS_from_gps_PPS = _model.shift_CPU_PPS_from_gps_PPS;
            _viewModel.Common.length_of_CPU_GPS = _model.length_of_CPU_GPS;
            // Any nonzero byte reads as true, so a stored 2 shows as enabled and is written back
            // as 1.
            _viewModel.Common.CPU_PPS_inverse = Convert.ToBoolean(_model.CPU_PPS_inverse);
            _viewModel.Common.ApplyProtocolDelay = Convert
                .ToBoolean(_model.GlobalEnableDisable.select_cpuPPS_change_second);
            _viewModel.Common.EnableScreenSaver = Convert.ToBoolean(_model.GlobalEnableDisable.enable_screenSaver);
            _viewModel.Common.IsSimulatedGps = Convert.ToBoolean(_model.GlobalEnableDisable.enable_SimulateGPS);
        }

        /// <summary>
        /// Adds ClockSource and Mode to the V02 global PTP fields. If a stored delay-mechanism or
        /// step-type byte matches no list entry, the selection is null.
        /// </summary>
        public override void ModelToVModelPtpMain()
        {   
            _viewModel.Network.Ptp.ClockSource = _model.GlobalEnableDisable.select_GPS_PTPslave;
            _viewModel.Network.Ptp.Enable = Convert.ToBoolean(_model.GlobalEnableDisable.enable_PTP);
            _viewModel.Network.Ptp.Mode = _model.GlobalEnableDisable.select_PTP_slave;
            _viewModel.Network.Ptp.DelayMechanism = _viewModel.Network.Ptp.ListDelayMechanism
                .Where(p => p.Index == _model.GlobalEnableDisable.Enable_P2P_ptp).FirstOrDefault();
            _viewModel.Network.Ptp.StepType = _viewModel.Network.Ptp.ListStepType
                .Where(p => p.Index == _model.GlobalEnableDisable.two_step_PTP).FirstOrDefault();
        }

        /// <summary>
        /// Unlike V02, the delay-request interval is looked up in its own ListDelayReqInterval, and
        /// the unicast flag is read.
        /// </summary>
        public override void ModelToVModelPtpLan(PtpLanSettings ptpVM, TPTP_adj ptpM)
        {
            ptpVM.Domain = ptpM.Domein;
            ptpVM.IsUnicastDelayReq = Convert.ToBoolean(ptpM.Enable_Unicast_DelReq);
            // The sbyte-to-byte cast wraps negative log2 values; for example, -3 becomes 253
            // before it is matched against Index.
            ptpVM.DelayReqInterval = ptpVM.ListDelayReqInterval
                .Where(p => p.Index == (byte) ptpM.logDelayReqInterval).FirstOrDefault();
            ptpVM.AnnounceInterval = ptpVM.ListAnnounceInterval
                .Where(p => p.Index == (byte) ptpM.log2_Annonce_interv).FirstOrDefault();
            ptpVM.SyncInterval = ptpVM.ListSyncInterval.Where(p => p.Index == (byte) ptpM.log2_Sync_interv)
                .FirstOrDefault();
            ptpVM.Priority1 = ptpM.Priority1;
            ptpVM.Priority2 = ptpM.Priority2;
            ptpVM.EnableVlan = Convert.ToBoolean(ptpM.Enable_VLAN);
            ptpVM.VID = ptpM.VID;
            ptpVM.VlanClassOfServices = ptpM.VLAN_CoS;
        }
        
        /// <summary>
        /// Writes every flag that the V03 ModelToVModelCommon and ModelToVModelPtpMain read, so a
        /// round trip keeps them. Network.Ptp and Common must both be non-null.
        /// </summary>
        public override void VModelToModelGlobalEnableDisableCommon()
        {
            _model.GlobalEnableDisable.select_GPS_PTPslave = _viewModel.Network.Ptp.ClockSource;
            // A null Prp section writes 0, because Convert.ToByte(object) returns 0 for null.
            _model.GlobalEnableDisable.ENABLE_PRP = Convert.ToByte(_viewModel.Network.Prp?.EnablePrp);
            _model.GlobalEnableDisable.enable_PTP = Convert.ToByte(_viewModel.Network.Ptp.Enable);
            _model.GlobalEnableDisable.send_PPS_on485iriga_port = _viewModel.Common.OutputPortSignalType;
            _model.GlobalEnableDisable.select_IRIGb_on485iriga_port = _viewModel.Common.OutputPortSignalIrigType;
            _model.GlobalEnableDisable.Synh_time_without_Satellite =
                Convert.ToByte(_viewModel.Common.SynhTimeWithoutSatellite);
            // Throws InvalidOperationException if no delay mechanism is selected, since the null
            // from ?. cannot be cast to byte.
            _model.GlobalEnableDisable.Enable_P2P_ptp = (byte) _viewModel.Network.Ptp.DelayMechanism?.Index;
            _model.GlobalEnableDisable.synh_ft3_in_local_time = _viewModel.Common.synh_ft3_in_local_time;
            _model.GlobalEnableDisable.two_step_PTP = (byte) _viewModel.Network.Ptp.StepType?.Index;
            _model.GlobalEnableDisable.select_PTP_slave = _viewModel.Network.Ptp.Mode;
            _model.GlobalEnableDisable.select_cpuPPS_change_second =
                Convert.ToByte(_viewModel.Common.ApplyProtocolDelay);
            _model.GlobalEnableDisable.enable_screenSaver =
                Convert.ToByte(_viewModel.Common.EnableScreenSaver);
            _model.GlobalEnableDisable.enable_SimulateGPS = 
                Convert.ToByte(_viewModel.Common.IsSimulatedGps);
        }

        /// <summary>
        /// Writes every field that the V03 ModelToVModelPtpLan reads, so loading and saving one LAN
        /// gives the same values.
        /// </summary>
        public override void VModelToModelPtpLan(TPTP_adj ptpM, PtpLanSettings ptpVM)
        {
            ptpM.Domein = ptpVM.Domain;
            ptpM.Enable_Unicast_DelReq = Convert.ToByte(ptpVM.IsUnicastDelayReq);
            // Each interval must be selected: a null selection makes its cast throw, and an Index
            // of 253 is stored as -3.
            ptpM.logDelayReqInterval = (sbyte) ptpVM.DelayReqInterval?.Index;
            ptpM.log2_Annonce_interv = (sbyte) ptpVM.AnnounceInterval?.Index;
            ptpM.log2_Sync_interv = (sbyte) ptpVM.SyncInterval?.Index;
            ptpM.Priority1 = ptpVM.Priority1;
            ptpM.Priority2 = ptpVM.Priority2;
            ptpM.Enable_VLAN = Convert.ToByte(ptpVM.EnableVlan);
            ptpM.VID = ptpVM.VID;
            ptpM.VLAN_CoS = ptpVM.VlanClassOfServices;
        }
        
       
    }
}
