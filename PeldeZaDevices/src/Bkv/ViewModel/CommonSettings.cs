using System.Collections.Generic;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    /// <summary>
    /// Output signal of the RS-485-2 (IRIG) port: 0 IRIG, 1 PPS, as stored in
    /// send_PPS_on485iriga_port.
    /// </summary>
    public static class SignalTypePortRs485
    {
        public const byte IRIG = 0;
        public const byte PPS = 1;
    }

    /// <summary>
    /// Settings of the unit as a whole: description, password, time zone, the RS-485-2 (IRIG/PPS)
    /// output and its shifts, the GPS receiver's UART (from V01) and, from V03, the GNSS choice,
    /// screen saver and simulated GPS.
    /// </summary>
    public class CommonSettings : NotifyPropertyChanged
    {
        private BkvViewModel _viewModel;

        public string Info { get; set; }
        public string Password { get; set; }

        public List<string> TimeZoneItems => BkvFeatures.GetTimeZoneItems(_viewModel);
        public string TimeZone { get; set; }

        public List<EnumDescriptor> OutputPortSignalTypeItems => BkvFeatures.GetOutputPortSignalTypeItems(_viewModel);
        private byte _outputPortSignalType;
        public byte OutputPortSignalType
        {
            get => _outputPortSignalType;
            set
            {
                _outputPortSignalType = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(OutputPortSignalIrigTypeVisibility));
            }
        }

        public List<EnumDescriptor> OutputPortSignalIrigTypeItems => BkvFeatures.GetOutputPortSignalIrigTypeItems(_viewModel);
        public byte OutputPortSignalIrigType { get; set; }
        public Visibility OutputPortSignalIrigTypeVisibility => OutputPortSignalType < OutputPortSignalTypeItems.Count
            ? BkvFeatures.OutputPortSignalIrigTypesVisibility(_viewModel, OutputPortSignalTypeItems[OutputPortSignalType])
            : Visibility.Collapsed;

        public string SynhTimeWithoutSatelliteToolTip => Localization.SynhTimeWithoutSatellitePropertyFullDescription;
        public bool SynhTimeWithoutSatellite { get; set; }
        public bool synh_ft3_in_local_time { get; set; }

        private int _shift_IRIGa_from_gps_PPS;
        public int shift_IRIGa_from_gps_PPS
        {
            get => _shift_IRIGa_from_gps_PPS;
            set { _shift_IRIGa_from_gps_PPS = value; OnPropertyChanged(); OnPropertyChanged(nameof(ShiftIRIGaFromGpsPpsString)); }
        }
        public string ShiftIRIGaFromGpsPpsString
        {
            get => shift_IRIGa_from_gps_PPS.ToString();
            set { shift_IRIGa_from_gps_PPS = InputValueValidator.ConvertToInt32Valid(value, shift_IRIGa_from_gps_PPS); OnPropertyChanged(); }
        }

        private int _shift_CPU_PPS_from_gps_PPS;
        public int shift_CPU_PPS_from_gps_PPS
        {
            get => _shift_CPU_PPS_from_gps_PPS;
            set { _shift_CPU_PPS_from_gps_PPS = value; OnPropertyChanged(); OnPropertyChanged(nameof(ShiftCpuPpsFromGpsPpsString)); }
        }
        public string ShiftCpuPpsFromGpsPpsString
        {
            get => shift_CPU_PPS_from_gps_PPS.ToString();
            set { shift_CPU_PPS_from_gps_PPS = InputValueValidator.ConvertToInt32Valid(value, shift_CPU_PPS_from_gps_PPS); OnPropertyChanged(); }
        }

        private int _length_of_CPU_GPS;
        public int length_of_CPU_GPS
        {
            get => _length_of_CPU_GPS;
            set { _length_of_CPU_GPS = value; OnPropertyChanged(); OnPropertyChanged(nameof(LengthOfCpuGpsString)); }
        }
        public string LengthOfCpuGpsString
        {
            get => length_of_CPU_GPS.ToString();
            set { length_of_CPU_GPS = InputValueValidator.ConvertToInt32Valid(value, length_of_CPU_GPS); OnPropertyChanged(); }
        }

        public bool CPU_PPS_inverse { get; set; }

        /// <summary>
        /// The UART of the GPS receiver (from V01); shown only where the parser fills it.
        /// </summary>
        public Uart GpsUart { get; set; }
        public Visibility GpsUartVisibility { get; set; } = Visibility.Collapsed;

        public string ApplyProtocolDelayDescription => "Apply protocol delay";
        public bool ApplyProtocolDelay { get; set; }
        public bool EnableScreenSaver { get; set; }
        public string IsSimulatedGpsDescription => "Simulated GPS";
        public bool IsSimulatedGps { get; set; }
        public bool IsGnssGps { get; set; }
        public bool IsGnssGlonass { get; set; }
        public bool IsGnssBeidou { get; set; }
        public bool IsGnssGalileo { get; set; }
        public bool IsGnssQzss { get; set; }

        /// <summary>
        /// Called when PTP is switched or its mode changes, on which the "disable without
        /// synchronisation" choice (firmware 4.1.20, BkvFeatures.Common_DisableWithoutSync) depends.
        /// The parsers of these versions carry no such setting, so only the notification is raised.
        /// </summary>
        public void UpdateDisableWithoutSyncIsEnable()
        {
            OnPropertyChanged("DisableWithoutSyncIsEnable");
        }

        public CommonSettings(BkvViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
