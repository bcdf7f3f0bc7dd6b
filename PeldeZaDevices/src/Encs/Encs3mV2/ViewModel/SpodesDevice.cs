/*
 * Describes a polled device that uses the SPODES protocol. It reports TCP availability and group
 * support, fixes a list of parameters in its constructor and holds the connection settings the
 * user edits. Each numeric setting has a ushort property and a String twin that converts text
 * through InputValueValidator. Each selection setting pairs a list of ItemDescriptor choices with
 * a selected item that falls back to the first choice while unset. The constructor fills
 * Parameters, calls Init, builds the choice lists and applies defaults; CopySpecific transfers
 * settings from another SpodesDevice by matching choices on Index.
 */
using Belvovex.Common;
using System.Linq;
using PeldeZa.Encs.Common;
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class SpodesDevice : Device
    {
        /// <summary>
        /// Raw storage behind the numeric settings. The wait time is kept at 100 or more by its
        /// setter.
        /// </summary>
        private ushort _spodesAddressSn;
        private ushort _spodesAddressLn;
        private ushort _spodesWaitAnswerTime;

        /// <summary>
        /// These stay null until a choice is assigned, and the matching getter then returns the
        /// first item of its list.
        /// </summary>
        private ItemDescriptor _spodesVersion;
        private ItemDescriptor _spodesAuthType;
        private ItemDescriptor _spodesPriority;
        private ItemDescriptor _spodesServiceClass;

        public override TypePollingDeviceEnum Type
          => TypePollingDeviceEnum.Spodes;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.SPODES;

        public override bool IsTcpAvailable => true;

        /// <summary>
        /// Computed on every read by Encs3mV2Features from the view model and this device.
        /// </summary>
        public override Visibility IpVisibility => Encs3mV2Features.DeviceIpVisibility(_viewModel, this);

        public override bool IsHasAddress => false;

        public override bool IsHasGroups => true;

        public override bool IsSpodesSettingsAvailable => true;

        public string SpodesAddressSnDescription => Localization.SpodesPhythicalAddress;
        public string SpodesAddressSnToolTip => SpodesAddressSnDescription;

        /// <summary>
        /// The numeric setter notifies only SpodesAddressSn. Text edits go through
        /// SpodesAddressSnString, which also notifies the string form.
        /// </summary>
        public ushort SpodesAddressSn
        {
            get => _spodesAddressSn;
            set
            {
                _spodesAddressSn = value;
                OnPropertyChanged(nameof(SpodesAddressSn));
            }
        }

        public string SpodesAddressSnString
        {
            get => SpodesAddressSn.ToString();
            set
            {
                // The converted text replaces the address through the numeric setter. The string
                // setter then raises both notifications itself.
                SpodesAddressSn = InputValueValidator.ConvertToUInt16Valid(value, SpodesAddressSn);

                OnPropertyChanged(nameof(SpodesAddressSn));
                OnPropertyChanged(nameof(SpodesAddressSnString));
            }
        }

        public string SpodesAddressLnDescription => Localization.SpodesLogicalAddress;
        public string SpodesAddressLnToolTip => SpodesAddressLnDescription;

        /// <summary>
        /// Follows the same pattern as SpodesAddressSn: the setter notifies only the numeric name,
        /// and the String twin adds its own notification.
        /// </summary>
        public ushort SpodesAddressLn
        {
            get => _spodesAddressLn;
            set
            {
                _spodesAddressLn = value;
                OnPropertyChanged(nameof(SpodesAddressLn));
            }
        }

        public string SpodesAddressLnString
        {
            get => SpodesAddressLn.ToString();
            set
            {
                SpodesAddressLn = InputValueValidator.ConvertToUInt16Valid(value, SpodesAddressLn);

                OnPropertyChanged(nameof(SpodesAddressLn));
                OnPropertyChanged(nameof(SpodesAddressLnString));
            }
        }

        /// <summary>
        /// This text is fixed in code instead of being read from Localization.
        /// </summary>
        public string SpodesWaitAnswerTimeDescription => "Время ожидания ответа, мс";
        public string SpodesWaitAnswerTimeToolTip => SpodesWaitAnswerTimeDescription;

        /// <summary>
        /// Values below 100 are raised to 100, so typing 50 stores 100 and the string then shows
        /// 100. Only SpodesWaitAnswerTimeString is notified.
        /// </summary>
        public ushort SpodesWaitAnswerTime
        {
            get => _spodesWaitAnswerTime;
            set
            {
                _spodesWaitAnswerTime = value < 100 ? (ushort)100 : value;

                OnPropertyChanged(nameof(SpodesWaitAnswerTimeString));
            }
        }

        public string SpodesWaitAnswerTimeString
        {
            get => SpodesWaitAnswerTime.ToString();
            set
            {
                // Passes through the numeric setter, so the 100 minimum also applies to typed
                // text.
                SpodesWaitAnswerTime = InputValueValidator.ConvertToUInt16Valid(value, SpodesWaitAnswerTime);

                OnPropertyChanged(nameof(SpodesWaitAnswerTimeString));
            }
        }

        public string SpodesVersionDescription => Localization.SpodesVersion;
        public string SpodesVersionToolTip => SpodesVersionDescription;
        public List<ItemDescriptor> SpodesVersionList { get; set; }
        /// <summary>
        /// While no version is assigned, SpodesVersionList must already hold items when this getter
        /// runs, since First throws on an empty or null list.
        /// </summary>
        public ItemDescriptor SpodesVersion
        {
            get => _spodesVersion ?? SpodesVersionList.First();
            set
            {
                _spodesVersion = value;
                OnPropertyChanged(nameof(SpodesVersion));
            }
        }

        public string SpodesAuthTypeDescription => Localization.SpodesAuthType;
        public string SpodesAuthTypeToolTip => SpodesAuthTypeDescription;
        public List<ItemDescriptor> SpodesAuthTypeList { get; set; }
        /// <summary>
        /// The constructor assigns no default, so the first choice (SpodesLow, Index 1) is reported
        /// until another is picked.
        /// </summary>
        public ItemDescriptor SpodesAuthType
        {
            get => _spodesAuthType ?? SpodesAuthTypeList.First();
            set
            {
                _spodesAuthType = value;
                OnPropertyChanged(nameof(SpodesAuthType));
            }
        }

        public string SpodesPriorityDescription => Localization.Priority;
        public string SpodesPriorityToolTip => SpodesPriorityDescription;
        public List<ItemDescriptor> SpodesPriorityList { get; set; }
        /// <summary>
        /// The constructor default is the SpodesHigh choice, Index 1.
        /// </summary>
        public ItemDescriptor SpodesPriority
        {
            get => _spodesPriority ?? SpodesPriorityList.First();
            set
            {
                _spodesPriority = value;
                OnPropertyChanged(nameof(SpodesPriority));
            }
        }

        public string SpodesServiceClassDescription => "Service Class";
        public string SpodesServiceClassToolTip => SpodesServiceClassDescription;
        public List<ItemDescriptor> SpodesServiceClassList { get; set; }
        /// <summary>
        /// The constructor default is CONFIRMED, Index 1.
        /// </summary>
        public ItemDescriptor SpodesServiceClass
        {
            get => _spodesServiceClass ?? SpodesServiceClassList.First();
            set
            {
                _spodesServiceClass = value;
                OnPropertyChanged(nameof(SpodesServiceClass));
            }
        }

        public string SpodesPasswordDescription => Localization.Password;
        public string SpodesPasswordToolTip => SpodesPasswordDescription;
        /// <summary>
        /// Starts empty and is copied as is by CopySpecific.
        /// </summary>
        public string SpodesPassword { get; set; }

        /// <summary>
        /// Parameters is rebuilt from scratch in the order written: one TsOprosa entry for state
        /// followed by thirty Ti measurements.
        /// </summary>
        public SpodesDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // ============ Иинициализация параметров
            Parameters = new ObservableCollection<ParameterAddress>();

            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));

            Parameters.Add(new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.VoltageLineAB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineBC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineCA, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.PowerFactor, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ApparentPower, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ActivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ReactivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            if (Encs3mV2Features.Device_Spodes_CurrentAndVoltageSinglePhase_IsSupport(_viewModel))
            {
                Parameters.Add(new ParameterAddress("I", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress("U", ParameterTypeEnum.Ti, this, viewModel));
            }

            // Init is called once the full parameter list is in place, optional entries included,
            // and before the choice lists below exist.
            Init();

            // ============ Иинициализация параметров

            // ========== Инициализация выпадающих списков
            SpodesVersionList = new List<ItemDescriptor>()
            {
                new ItemDescriptor(0, "2", "2"),
                new ItemDescriptor(1, "3", "3"),
            };

            // Index values start at 1 here, unlike the other lists, so copies are matched on Index
            // rather than on list position.
            SpodesAuthTypeList = new List<ItemDescriptor>()
            {
                new ItemDescriptor(1, Localization.SpodesLow, Localization.SpodesLow),
                new ItemDescriptor(2, Localization.SpodesHigh, Localization.SpodesHigh),
            };

            SpodesPriorityList = new List<ItemDescriptor>()
            {
                new ItemDescriptor(0, Localization.SpodesNormal, Localization.SpodesNormal),
                new ItemDescriptor(1, Localization.SpodesHigh, Localization.SpodesHigh),
            };

            SpodesServiceClassList = new List<ItemDescriptor>()
            {
                new ItemDescriptor(0, "UNCONFIRMED", "UNCONFIRMED"),
                new ItemDescriptor(1, "CONFIRMED", "CONFIRMED"),
            };
            // ========== Инициализация выпадающих списков

            // ========== Сброс настроек по умолчанию
            SpodesAddressSn = 1;
            SpodesAddressLn = 1;
            // 1000 passes the 100 minimum unchanged.
            SpodesWaitAnswerTime = 1000;

            // Selections use items from this device's own lists. Version and auth type stay unset
            // and fall back to their first choices.
            SpodesPriority = SpodesPriorityList[1];
            SpodesServiceClass = SpodesServiceClassList[1];

            SpodesPassword = string.Empty;
            // ========== Сброс настроек по умолчанию
        }

        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException if a device of another type is passed, so this
            // must only receive a SpodesDevice.
            var _device = (SpodesDevice)device;

            SpodesAddressSn = _device.SpodesAddressSn;
            SpodesAddressLn = _device.SpodesAddressLn;
            // Copied through the string form, so the value is parsed again and the 100 minimum is
            // applied again.
            SpodesWaitAnswerTimeString = _device.SpodesWaitAnswerTimeString;

            // Choices are matched by Index against this device's own lists instead of reusing the
            // source's objects. When nothing matches, the result is null, which the getters turn
            // into the first choice.
            SpodesVersion = SpodesVersionList.FirstOrDefault(x => x?.Index == _device.SpodesVersion?.Index);
            SpodesAuthType = SpodesAuthTypeList.FirstOrDefault(x => x?.Index == _device.SpodesAuthType?.Index);
            SpodesPriority = SpodesPriorityList.FirstOrDefault(x => x?.Index == _device.SpodesPriority?.Index);
            SpodesServiceClass = SpodesServiceClassList.FirstOrDefault(x => x?.Index == _device.SpodesServiceClass?.Index);
            SpodesPassword = _device.SpodesPassword;
        }
    }
}
