/*
 * Extends the V02 conversion with the fields of the V03 layout: GNSS constellation flags,
 * simulated GPS, screen saver, PTP clock source, mode and TAI-UTC offset, unicast delay requests
 * and per-port NMEA options. None of the overrides calls base, so each sets every field it handles
 * itself. Reading copies from _model into _viewModel and writing does the reverse, with byte flags
 * turned into bool as zero versus nonzero and back into 1 or 0.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.ViewModel;

namespace PeldeZa.Devices.Bkv
{
    public class BkvV03Parser : BkvV02Parser
    {
        public override void ModelToVModelCommon()
        {
            // An existing Common object is kept and only created when absent, whereas the network
            // section is rebuilt each time; its values are then overwritten field by field.
            if (_viewModel.Common == null)
                _viewModel.Common = new CommonSettings(_viewModel);

            _viewModel.Common.Info = _model.info_string;
            _viewModel.Common.Password = _model.password;
            _viewModel.Common.OutputPortSignalType = _model.GlobalEnableDisable.send_PPS_on485iriga_port;
            _viewModel.Common.OutputPortSignalIrigType = _model.GlobalEnableDisable.select_IRIGb_on485iriga_port;
            _viewModel.Common.SynhTimeWithoutSatellite = 0 != _model.GlobalEnableDisable.Synh_time_without_Satellite;
            _viewModel.Common.synh_ft3_in_local_time = _model.GlobalEnableDisable.synh_ft3_in_local_time;
            // TimeZone is resolved through BkvFeatures from the raw time_zone value rather than
            // copied.
            _viewModel.Common.TimeZone = BkvFeatures.GetTimeZone(_viewModel, _model.time_zone);
            _viewModel.Common.shift_IRIGa_from_gps_PPS = _model.shift_IRIGa_from_gps_PPS;
            _viewModel.Common.shift_CPU_PPS_from_gps_PPS = _model.shift_CPU_PPS_from_gps_PPS;
            _viewModel.Common.length_of_CPU_GPS = _model.length_of_CPU_GPS;
            _viewModel.Common.CPU_PPS_inverse = 0 != _model.CPU_PPS_inverse;
            _viewModel.Common.ApplyProtocolDelay = 0 != _model.GlobalEnableDisable.select_cpuPPS_change_second;
            _viewModel.Common.EnableScreenSaver = 0 != _model.GlobalEnableDisable.enable_screenSaver;

            // Each GNSS constellation has its own byte flag, so any combination, including none,
            // is shown and written back unchanged.
            _viewModel.Common.IsSimulatedGps = 0 != _model.GlobalEnableDisable.enable_SimulateGPS;
            _viewModel.Common.IsGnssGps = 0 != _model.GlobalEnableDisable.GPS_constellation;
            _viewModel.Common.IsGnssGlonass = 0 != _model.GlobalEnableDisable.GLONASS_constellation;
            _viewModel.Common.IsGnssBeidou = 0 != _model.GlobalEnableDisable.Beidou_constellation;
            _viewModel.Common.IsGnssGalileo = 0 != _model.GlobalEnableDisable.Galileo_constellation;
            _viewModel.Common.IsGnssQzss = 0 != _model.GlobalEnableDisable.QZSS_constellation;
        }

        /// <summary>
        /// Adds clock source, mode and TAI_UTC_offset to the main PTP fields. TAI_UTC_offset is
        /// stored on the PTP settings but written back by VModelToModelIrig, not by the
        /// GlobalEnableDisable step.
        /// </summary>
        public override void ModelToVModelPtpMain()
        {
            _viewModel.Network.Ptp.ClockSource = _model.GlobalEnableDisable.select_GPS_PTPslave;
            _viewModel.Network.Ptp.Enable = 0 != _model.GlobalEnableDisable.enable_PTP;
            _viewModel.Network.Ptp.Mode = _model.GlobalEnableDisable.select_PTP_slave;
            _viewModel.Network.Ptp.DelayMechanism = _viewModel.Network.Ptp.ListDelayMechanism.Where(p => p.Index == _model.GlobalEnableDisable.Enable_P2P_ptp).FirstOrDefault();
            _viewModel.Network.Ptp.StepType = _viewModel.Network.Ptp.ListStepType.Where(p => p.Index == _model.GlobalEnableDisable.two_step_PTP).FirstOrDefault();
            _viewModel.Network.Ptp.TAI_UTC_offset = _model.TAI_UTC_offset;
        }

        public override void ModelToVModelPtpLan(PtpLanSettings ptpVM, TPTP_adj ptpM)
        {
            ptpVM.Domain = ptpM.Domein;
            ptpVM.IsUnicastDelayReq = 0 != ptpM.Enable_Unicast_DelReq;
            // Uses ListDelayReqInterval for the delay-request lookup; as with the other intervals,
            // the signed log value is cast to byte, so -1 is looked up as 255.
            ptpVM.DelayReqInterval = ptpVM.ListDelayReqInterval.Where(p => p.Index == (byte)ptpM.logDelayReqInterval).FirstOrDefault();
            ptpVM.AnnounceInterval = ptpVM.ListAnnounceInterval.Where(p => p.Index == (byte)ptpM.log2_Annonce_interv).FirstOrDefault();
            ptpVM.SyncInterval = ptpVM.ListSyncInterval.Where(p => p.Index == (byte)ptpM.log2_Sync_interv).FirstOrDefault();
            ptpVM.Priority1 = ptpM.Priority1;
            ptpVM.Priority2 = ptpM.Priority2;
            ptpVM.EnableVlan = 0 != ptpM.Enable_VLAN;
            ptpVM.VID = ptpM.VID;
            ptpVM.VlanClassOfServices = ptpM.VLAN_CoS;
        }
        public override void ModelToVModelSynch_NmeaOptions(SynchUart synch, TPORT_config port_config)
        {
            // Replaces the port's NMEA options with a new object each time; TimeVer becomes 1 or 0
            // from the time_ver0 flag.
            synch.NmeaOptions = new NmeaOptions(_viewModel);
            synch.NmeaOptions.Interval = port_config.interval_send_NMEA;
            synch.NmeaOptions.RMC = port_config.NMEA_option.RMC;
            synch.NmeaOptions.ZDA = port_config.NMEA_option.ZDA;
            synch.NmeaOptions.GGA = port_config.NMEA_option.GGA;
            synch.NmeaOptions.TimeVer = (byte)(port_config.NMEA_option.time_ver0 ? 1 : 0);
        }
        public override void VModelToModelGlobalEnableDisableCommon()
        {
            // Sets clock source, mode, protocol-delay, screen-saver, simulated-GPS and
            // constellation flags alongside the PRP and PTP ones. A missing Prp writes 0, while a
            // null DelayMechanism or StepType makes the byte cast throw InvalidOperationException.
            _model.GlobalEnableDisable.select_GPS_PTPslave = _viewModel.Network.Ptp.ClockSource;
            _model.GlobalEnableDisable.ENABLE_PRP = Convert.ToByte(_viewModel.Network.Prp?.EnablePrp ?? false);
            _model.GlobalEnableDisable.enable_PTP = (byte)(_viewModel.Network.Ptp.Enable ? 1 : 0);
            _model.GlobalEnableDisable.send_PPS_on485iriga_port = _viewModel.Common.OutputPortSignalType;
            _model.GlobalEnableDisable.select_IRIGb_on485iriga_port = _viewModel.Common.OutputPortSignalIrigType;
            _model.GlobalEnableDisable.Synh_time_without_Satellite = (byte)(_viewModel.Common.SynhTimeWithoutSatellite ? 1 : 0);
            _model.GlobalEnableDisable.Enable_P2P_ptp = (byte)_viewModel.Network.Ptp.DelayMechanism?.Index;
            _model.GlobalEnableDisable.synh_ft3_in_local_time = _viewModel.Common.synh_ft3_in_local_time;
            _model.GlobalEnableDisable.two_step_PTP = (byte)_viewModel.Network.Ptp.StepType?.Index;
            _model.GlobalEnableDisable.select_PTP_slave = _viewModel.Network.Ptp.Mode;
            _model.GlobalEnableDisable.select_cpuPPS_change_second = (byte)(_viewModel.Common.ApplyProtocolDelay ? 1 : 0);
            _model.GlobalEnableDisable.enable_screenSaver = (byte)(_viewModel.Common.EnableScreenSaver ? 1 : 0);
            _model.GlobalEnableDisable.enable_SimulateGPS = (byte)(_viewModel.Common.IsSimulatedGps ? 1 : 0);
            _model.GlobalEnableDisable.GPS_constellation = (byte)(_viewModel.Common.IsGnssGps ? 1 : 0);
            _model.GlobalEnableDisable.GLONASS_constellation = (byte)(_viewModel.Common.IsGnssGlonass ? 1 : 0);
            _model.GlobalEnableDisable.Beidou_constellation = (byte)(_viewModel.Common.IsGnssBeidou ? 1 : 0);
            _model.GlobalEnableDisable.Galileo_constellation = (byte)(_viewModel.Common.IsGnssGalileo ? 1 : 0);
            _model.GlobalEnableDisable.QZSS_constellation = (byte)(_viewModel.Common.IsGnssQzss ? 1 : 0);
        }
        public override void VModelToModelIrig()
        {
            // Besides the PPS shift, pulse length and inversion fields, this step writes
            // TAI_UTC_offset from the PTP settings, so Network.Ptp must exist when Parse calls it.
            _model.shift_IRIGa_from_gps_PPS = _viewModel.Common.shift_IRIGa_from_gps_PPS;
            _model.shift_CPU_PPS_from_gps_PPS = _viewModel.Common.shift_CPU_PPS_from_gps_PPS;
            _model.length_of_CPU_GPS = _viewModel.Common.length_of_CPU_GPS;
            _model.CPU_PPS_inverse = (byte)(_viewModel.Common.CPU_PPS_inverse ? 1 : 0);
            _model.TAI_UTC_offset  = _viewModel.Network.Ptp.TAI_UTC_offset;
        }

        /// <summary>
        /// Unlike the base writer, this one also sets logDelayReqInterval and the unicast flag; any
        /// null interval selection throws on the sbyte cast.
        /// </summary>
        public override void VModelToModelPtpLan(TPTP_adj ptpM, PtpLanSettings ptpVM)
        {
            ptpM.Domein = ptpVM.Domain;
            ptpM.Enable_Unicast_DelReq = (byte)(ptpVM.IsUnicastDelayReq ? 1 : 0);
            ptpM.logDelayReqInterval = (sbyte)ptpVM.DelayReqInterval?.Index;
            ptpM.log2_Annonce_interv = (sbyte)ptpVM.AnnounceInterval?.Index;
            ptpM.log2_Sync_interv = (sbyte)ptpVM.SyncInterval?.Index;
            ptpM.Priority1 = ptpVM.Priority1;
            ptpM.Priority2 = ptpVM.Priority2;
            ptpM.Enable_VLAN = (byte)(ptpVM.EnableVlan ? 1 : 0);
            ptpM.VID = ptpVM.VID;
            ptpM.VLAN_CoS = ptpVM.VlanClassOfServices;
        }

        public override void VModelToModelSynch_NmeaOption(TPORT_config port, SynchUart synch)
        {
            // A fresh NMEA_option object means only RMC, ZDA, GGA and time_ver0 are set.
            // interval_send_NMEA, which ModelToVModelSynch_NmeaOptions reads, is not written here,
            // and any nonzero TimeVer maps to true.
            port.NMEA_option = new TPORT_config_NMEA_option();
            port.NMEA_option.RMC = synch.NmeaOptions.RMC;
            port.NMEA_option.ZDA = synch.NmeaOptions.ZDA;
            port.NMEA_option.GGA = synch.NmeaOptions.GGA;
            port.NMEA_option.time_ver0 = synch.NmeaOptions.TimeVer != 0;
        }
    }
}
