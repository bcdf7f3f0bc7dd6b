/*
 * Describes a SPODES polling device with a fixed set of 31 parameters: one TsOprosa state entry
 * followed by 30 Ti measurements such as currents, voltages, cos values, power and energy. It also
 * holds the connection settings: physical and logical addresses, a response wait time with a floor
 * of 100, and a password. Version, authentication type, priority and service class are each chosen
 * from a list of ItemDescriptor options built in the constructor. When no option has been chosen,
 * each of these four getters returns the first entry of its list. CopySpecific takes over every
 * setting from another SpodesDevice, matching list options by Index.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class SpodesDevice : Device
    {
        private ushort _spodesAddressSn;

        private ushort _spodesAddressLn;

        private ushort _spodesWaitAnswerTime;

        private ItemDescriptor _spodesVersion;

        private ItemDescriptor _spodesAuthType;

        private ItemDescriptor _spodesPriority;

        private ItemDescriptor _spodesServiceClass;

        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Spodes;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.Spodes;

        public override bool IsTcpAvailable => true;

        /// <summary>
        /// Visibility of the IP field is worked out in Encs3mEXFeatures from the view model and
        /// this device, not by the device itself.
        /// </summary>
        public override Visibility IpVisibility => Encs3mEXFeatures.DeviceIpVisibility(_viewModel, this);

        public override bool IsHasAddress => false;

        public override bool IsHasGroups => true;

        public override bool IsSpodesSettingsAvailable => true;

        public string SpodesAddressSnDescription => Localization.SpodesPhythicalAddress;

        public string SpodesAddressSnToolTip => SpodesAddressSnDescription;

        public ushort SpodesAddressSn {
            get {
                return _spodesAddressSn;
            }
            set {
                _spodesAddressSn = value;
                OnPropertyChanged("SpodesAddressSn");
            }
        }

        /// <summary>
        /// Text input goes through InputValueValidator together with the current value, and the
        /// result is stored through the ushort setter.
        /// </summary>
        public string SpodesAddressSnString {
            get {
                return SpodesAddressSn.ToString();
            }
            set {
                SpodesAddressSn = InputValueValidator.ConvertToUInt16Valid(value, SpodesAddressSn);
                OnPropertyChanged("SpodesAddressSn");
                OnPropertyChanged("SpodesAddressSnString");
            }
        }

        public string SpodesAddressLnDescription => Localization.SpodesLogicalAddress;

        public string SpodesAddressLnToolTip => SpodesAddressLnDescription;

        public ushort SpodesAddressLn {
            get {
                return _spodesAddressLn;
            }
            set {
                _spodesAddressLn = value;
                OnPropertyChanged("SpodesAddressLn");
            }
        }

        public string SpodesAddressLnString {
            get {
                return SpodesAddressLn.ToString();
            }
            set {
                SpodesAddressLn = InputValueValidator.ConvertToUInt16Valid(value, SpodesAddressLn);
                OnPropertyChanged("SpodesAddressLn");
                OnPropertyChanged("SpodesAddressLnString");
            }
        }

        /// <summary>
        /// This label is a fixed literal rather than a Localization entry, so it does not change
        /// with the UI language.
        /// </summary>
        public string SpodesWaitAnswerTimeDescription => "Время ожидания ответа, мс";

        public string SpodesWaitAnswerTimeToolTip => SpodesWaitAnswerTimeDescription;

        public ushort SpodesWaitAnswerTime {
            get {
                return _spodesWaitAnswerTime;
            }
            set {
                // Any value below 100 is raised to 100; for example, 50 is stored as 100. Only the
                // string property's change is raised here.
                _spodesWaitAnswerTime = ((value >= 100) ? value : ((ushort)100));
                OnPropertyChanged("SpodesWaitAnswerTimeString");
            }
        }

        public string SpodesWaitAnswerTimeString {
            get {
                return SpodesWaitAnswerTime.ToString();
            }
            set {
                // The validated number passes through the ushort setter, so typed text also gets
                // the 100 floor.
                SpodesWaitAnswerTime = InputValueValidator.ConvertToUInt16Valid(value, SpodesWaitAnswerTime);
                OnPropertyChanged("SpodesWaitAnswerTimeString");
            }
        }

        public string SpodesVersionDescription => Localization.SpodesVersion;

        public string SpodesVersionToolTip => SpodesVersionDescription;

        public List<ItemDescriptor> SpodesVersionList {
            get;
            set;
        }

        public ItemDescriptor SpodesVersion {
            get {
                // While nothing is selected, the first list entry ("2") is returned. First throws
                // if the list has been replaced with an empty one.
                return _spodesVersion ?? SpodesVersionList.First();
            }
            set {
                _spodesVersion = value;
                OnPropertyChanged("SpodesVersion");
            }
        }

        public string SpodesAuthTypeDescription => Localization.SpodesAuthType;

        public string SpodesAuthTypeToolTip => SpodesAuthTypeDescription;

        public List<ItemDescriptor> SpodesAuthTypeList {
            get;
            set;
        }

        public ItemDescriptor SpodesAuthType {
            get {
                // The constructor never assigns this value, so by default the getter returns the
                // first entry of SpodesAuthTypeList.
                return _spodesAuthType ?? SpodesAuthTypeList.First();
            }
            set {
                _spodesAuthType = value;
                OnPropertyChanged("SpodesAuthType");
            }
        }

        public string SpodesPriorityDescription => Localization.Priority;

        public string SpodesPriorityToolTip => SpodesPriorityDescription;

        public List<ItemDescriptor> SpodesPriorityList {
            get;
            set;
        }

        public ItemDescriptor SpodesPriority {
            get {
                return _spodesPriority ?? SpodesPriorityList.First();
            }
            set {
                _spodesPriority = value;
                OnPropertyChanged("SpodesPriority");
            }
        }

        public string SpodesServiceClassDescription => "Service Class";

        public string SpodesServiceClassToolTip => SpodesServiceClassDescription;

        public List<ItemDescriptor> SpodesServiceClassList {
            get;
            set;
        }

        public ItemDescriptor SpodesServiceClass {
            get {
                return _spodesServiceClass ?? SpodesServiceClassList.First();
            }
            set {
                _spodesServiceClass = value;
                OnPropertyChanged("SpodesServiceClass");
            }
        }

        public string SpodesPasswordDescription => Localization.Password;

        public string SpodesPasswordToolTip => SpodesPasswordDescription;

        public string SpodesPassword {
            get;
            set;
        }

        public SpodesDevice(Encs3mEXViewModel viewModel)
            : base(viewModel)
        {
            // A new collection is created and filled in a fixed order, so each parameter's
            // position in Parameters is the same for every SpodesDevice.
            base.Parameters = new ObservableCollection<ParameterAddress>();
            base.Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            base.Parameters.Add(new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.VoltageLineAB, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.VoltageLineBC, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.VoltageLineCA, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.PowerFactor, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ApparentPower, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ActivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ReactivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            base.Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Init();
            // The option lists are built after the parameters and Init. They must exist before the
            // default selections below, which index into them.
            SpodesVersionList = new List<ItemDescriptor>
            {
                new ItemDescriptor(0, "2", "2"),
                new ItemDescriptor(1, "3", "3")
            };
            SpodesAuthTypeList = new List<ItemDescriptor>
            {
                new ItemDescriptor(1, Localization.SpodesLow, Localization.SpodesLow),
                new ItemDescriptor(2, Localization.SpodesHigh, Localization.SpodesHigh)
            };
            SpodesPriorityList = new List<ItemDescriptor>
            {
                new ItemDescriptor(0, Localization.SpodesNormal, Localization.SpodesNormal),
                new ItemDescriptor(1, Localization.SpodesHigh, Localization.SpodesHigh)
            };
            SpodesServiceClassList = new List<ItemDescriptor>
            {
                new ItemDescriptor(0, "UNCONFIRMED", "UNCONFIRMED"),
                new ItemDescriptor(1, "CONFIRMED", "CONFIRMED")
            };
            // Defaults: both addresses are 1, the wait time is 1000, priority is the second entry
            // (SpodesHigh) and service class is CONFIRMED. Version and auth type are left unset,
            // so their getters fall back to the first entries.
            SpodesAddressSn = 1;
            SpodesAddressLn = 1;
            SpodesWaitAnswerTime = 1000;
            SpodesPriority = SpodesPriorityList[1];
            SpodesServiceClass = SpodesServiceClassList[1];
            SpodesPassword = string.Empty;
        }

        public override void CopySpecific(Device device)
        {
            // The direct cast throws InvalidCastException if the source is not a SpodesDevice.
            SpodesDevice spodesDevice = (SpodesDevice)device;
            SpodesAddressSn = spodesDevice.SpodesAddressSn;
            SpodesAddressLn = spodesDevice.SpodesAddressLn;
            // The wait time is copied through the string property, so the value is parsed again
            // and the 100 floor is applied again.
            SpodesWaitAnswerTimeString = spodesDevice.SpodesWaitAnswerTimeString;
            // Options are matched by Index against this device's own lists, so the selection
            // points at this instance's ItemDescriptor objects and not the source's. If no Index
            // matches, FirstOrDefault yields null, and the getter then falls back to the first
            // list entry.
            SpodesVersion = SpodesVersionList.FirstOrDefault((ItemDescriptor x) => x?.Index == spodesDevice.SpodesVersion?.Index);
            SpodesAuthType = SpodesAuthTypeList.FirstOrDefault((ItemDescriptor x) => x?.Index == spodesDevice.SpodesAuthType?.Index);
            SpodesPriority = SpodesPriorityList.FirstOrDefault((ItemDescriptor x) => x?.Index == spodesDevice.SpodesPriority?.Index);
            SpodesServiceClass = SpodesServiceClassList.FirstOrDefault((ItemDescriptor x) => x?.Index == spodesDevice.SpodesServiceClass?.Index);
            // The password string is assigned directly and is not validated or changed.
            SpodesPassword = spodesDevice.SpodesPassword;
        }
    }
}
