/*
 * Describes an SNMP-polled device with TCP available, a community string of up to 8 characters, a
 * version flag and a variable number of Ti parameters capped at 64. The constructor starts from
 * the polling-state Ts parameter alone and defaults the community to "public". Setting NumTi adds
 * or drops Ti parameters, and Copy carries over the SNMP fields and per-parameter OIDs.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;
using System.Windows;


namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class SnmpDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Snmp;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.SNMP;
        public override Visibility ReservingVisibility => Visibility.Collapsed;
        public override bool IsTcpAvailable => true;
        public override bool IsHasAddress => false;
        public override Visibility IpVisibility => Encm3V5Features.DeviceIpVisibility(_viewModel, this);
        public override Visibility NumTiVisibility => Visibility.Visible;
        public override Visibility SnmpSettingVisibility => Visibility.Visible;

        public bool SnmpVersion { get; set; }
        public override bool IsNumericDevice => true;
        private string _community;
        public override ushort NumTi
        {
            get => _numTI;
            set
            {
                // Values above 64 are clamped, so 100 becomes 64, before the count is stored and
                // the Ti parameters are regenerated.
                if (value > 64)
                    value = 64;
                SetNumTiWithoutUpdate(value);
                // Reads back the stored count rather than value, so the parameter list follows
                // whatever SetNumTiWithoutUpdate actually kept.
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti); // for index TI
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
            }
        }
        public string Community
        {
            get => _community;
            set
            {
                // Longer strings are cut to 8 characters, so "community1" becomes "communit".
                _community = value.Length > 8 ? value.Substring(0, 8) : value;
                OnPropertyChanged("Community");
            }
        }

        public SnmpDevice(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };
            Init();
            Community = "public";
        }


        #region Versions

        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
            OnPropertyChanged("StartAdrTuVisibility");
            OnPropertyChanged("AsduVisibility");
            UpdatePort();
        }

        #endregion

        public override void Copy(Device device)
        {
            base.Copy(device);
            SnmpVersion = ((SnmpDevice)device).SnmpVersion;
            Community = ((SnmpDevice)device).Community;

            // Copies OIDs position by position, so the source must have an SnmpParameterAddress at
            // each index where this device has one; otherwise the cast throws. Each OID also
            // passes through the Oid setter's validation.
            for (int i = 0; i < Parameters.Count; i++)
            {
                if (Parameters[i] is SnmpParameterAddress)
                    ((SnmpParameterAddress)Parameters[i]).Oid = ((SnmpParameterAddress)device.Parameters[i]).Oid;
            }
        }

        public override void CopyNumParameters(Device device)
        {
            // Sets only the count, without regenerating parameters.
            SetNumTiWithoutUpdate(device.NumTi);
        }

        public override void CopySpecific(Device device)
        {
        }
    }
}
