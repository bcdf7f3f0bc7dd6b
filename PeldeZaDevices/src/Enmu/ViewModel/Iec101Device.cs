/*
 * Holds the view-model settings for an IEC 101 polling device. It fixes the device's type and
 * protocol, shows the IEC 101 settings, and hides the device address when the port is TCP over
 * Ethernet. It starts with one parameter for the polled TS state and exposes counts of TS, polled
 * TS, TI and TU signals. Each count setter stores the value through a base helper, rebuilds the
 * dynamic parameter list and raises change notifications. It also keeps general-interrogation
 * group settings: an enable flag and a group number held between 1 and 16, which CopySpecific
 * takes from another device of the same class.
 */
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Iec101Device : Device
    {
        private bool _enable100group;

        /// <summary>
        /// Starts at 1, the lowest value the Number100Group setter allows.
        /// </summary>
        private byte _number100Group = 1;

        public Iec101Device(EnmuViewModel viewModel) : base(viewModel)
        {
            // Parameters is assigned before Init() is called, so the collection already holds this
            // one state entry when Init runs.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };

            Init();
        }

        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Iec101Ied;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.IEC101;
        public override Visibility Iec101SettingsVisibility => Visibility.Visible;

        /// <summary>
        /// The timeout-after-receive field is shown only when the port is not TCP.
        /// </summary>
        public override Visibility TimeoutAfterReceiveVisibility => !IsTcpPort ? Visibility.Visible : Visibility.Collapsed;

        public override Visibility EnableSynchVisibility => Visibility.Visible;

        public override Visibility IpVisibility => EnmuFeatures.DeviceIpVisibility(_viewModel, Port);

        public override Visibility Enable101Visibility => Visibility.Visible;

        public override Visibility StartAdrTsVisibility => Visibility.Visible;
        public override Visibility StartAdrTsOprosaVisibility => Visibility.Visible;
        public override Visibility StartAdrTiVisibility => Visibility.Visible;
        public override Visibility NumTsVisibility => Visibility.Visible;
        public override Visibility NumTsOprosaVisibility => Visibility.Visible;
        public override Visibility NumTiVisibility => Visibility.Visible;
        public override Visibility NumTuVisibility => Visibility.Visible;
        public override Visibility AsduVisibility => Visibility.Visible;
        public override Visibility AsduLenVisibility => EnmuFeatures.DeviceAsduLenVisibility(_viewModel, this);
        public override string DeviceAddressString
        {
            get
            {
                // On a TCP Ethernet port both the decimal and the hex address read as empty, but
                // the setters still pass values to the base, so the stored address is kept.
                if (IsEthernetPort && IsTcpPort)
                    return string.Empty;

                return base.DeviceAddressString;
            }
            set => base.DeviceAddressString = value;
        }

        public override string DeviceAddressHexString
        {
            get
            {
                if (IsEthernetPort && IsTcpPort)
                    return string.Empty;

                return base.DeviceAddressHexString;
            }
            set => base.DeviceAddressHexString = value;
        }

        public override bool IsUnLimitedParameters => true;
        public override bool CanSetTuAddress => true;
        public override bool TuAddressCommentAvailable => true;
        public override string EnableSynchToolTip => Localization.Device_Iec101_SynchronizeTime_Description;

        public string Enable100GroupDescription => Localization.GeneralInterrogation_ForSpecialGroup;
        public string Enable100GroupToolTip => Localization.Device_GeneralInterrogation_ForSpecialGroup_Description;

        public bool Enable100Group
        {
            get { return _enable100group; }
            set
            {
                _enable100group = value;
                OnPropertyChanged(nameof(Enable100Group));
            }
        }

        public string Number100GroupDescription => Localization.Group;
        public string Number100GroupToolTip => Localization.Device_GeneralInterrogation_Group_Description;

        public byte Number100Group
        {
            get { return _number100Group; }
            set
            {
                _number100Group = value;
                // Clamps the value to the range 1 to 16, for example 0 becomes 1, 20 becomes 16
                // and 5 stays 5.
                _number100Group = (byte) (_number100Group < 1 ? 1 : _number100Group); 
                _number100Group = (byte) (_number100Group > 16 ? 16 : _number100Group); 
                UpdateNumber100Group();
            }
        }
        public string Number100GroupString
        {
            get { return Number100Group.ToString(); }
            set
            {
                // The converted byte goes through the Number100Group setter, so it is clamped to 1
                // to 16 as well, and the notifications below are raised a second time.
                Number100Group = InputValueValidator.ConvertToByteValid(value, Number100Group);
                UpdateNumber100Group();
            }
        }

        /// <summary>
        /// Raises change notifications for the group number, its string form and the four
        /// description and tooltip texts, so every bound view re-reads them.
        /// </summary>
        public void UpdateNumber100Group()
        {
            OnPropertyChanged(nameof(Number100Group));
            OnPropertyChanged(nameof(Number100GroupString));
            OnPropertyChanged(nameof(Enable100GroupDescription));
            OnPropertyChanged(nameof(Enable100GroupToolTip));
            OnPropertyChanged(nameof(Number100GroupDescription));
            OnPropertyChanged(nameof(Number100GroupToolTip));
        }

        public override ushort NumTs
        {
            get { return _numTC; }
            set
            {
                SetNumTsWithoutUpdate(value);

                // Reads back the stored _numTC rather than value, so the parameter list matches
                // whatever the helper stored.
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);

                OnPropertyChanged(nameof(NumTs));
                OnPropertyChanged(nameof(NumTsString));
            }
        }
        public override ushort NumTsOprosa
        {
            get { return _numTCoprosa; }
            set
            {
                SetNumTsOprosaWithoutUpdate(value);

                UpdateDynamicParameters(_numTCoprosa, ParameterTypeEnum.TsOprosa);

                OnPropertyChanged(nameof(NumTsOprosa));
                OnPropertyChanged(nameof(NumTsOprosaString));
            }
        }
        public override ushort NumTi
        {
            get { return _numTI; }
            set
            {
                SetNumTiWithoutUpdate(value);

                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);

                OnPropertyChanged(nameof(NumTi));
                OnPropertyChanged(nameof(NumTiString));
                // Also notifies TiVisibility, so views bound to it re-evaluate after the TI count
                // changes.
                OnPropertyChanged(nameof(TiVisibility));
            }
        }
        public override ushort NumTu
        {
            get { return _numTU; }
            set
            {
                // Caps the TU count before storing it, for example 3000 becomes 2048.
                if(value > 2048) value = 2048;

                SetNumTuWithoutUpdate(value);

                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                
                OnPropertyChanged(nameof(NumTu));
                OnPropertyChanged(nameof(NumTuString));
            }
        }

        /// <summary>
        /// Refreshes the synchronisation and ASDU visibility bindings, then calls UpdatePort.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(EnableSynchVisibility));
            OnPropertyChanged(nameof(AsduVisibility));
            UpdatePort();
        }

        /// <summary>
        /// Uses only the WithoutUpdate helpers, so unlike the property setters it neither rebuilds
        /// the dynamic parameters nor raises notifications, and the 2048 cap on TU is not applied
        /// here.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTsOprosaWithoutUpdate(device.NumTsOprosa);
            SetNumTiWithoutUpdate(device.NumTi);
            SetNumTuWithoutUpdate(device.NumTu);
        }

        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException if device is not an Iec101Device. The group
            // number goes through its setter and is clamped to 1 to 16.
            Enable100Group = ((Iec101Device)device).Enable100Group;
            Number100Group = ((Iec101Device)device).Number100Group;
        }
    }
}
