using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Device view model for the Ce6850m energy meter. It has only measurements: frequency,
    /// per-phase current, voltage, power and cos, plus import and export energy. It is addressed by
    /// text instead of by a numeric address and shows a fixed note.
    /// </summary>
    public class Ce6850mDevice : Device
    {
        #region Overrides of Device

        /// <summary>
        /// Fixed device kind. Every instance reports Ce6850m.
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ce6850m; }
        }

        /// <summary>
        /// Polled with its own CE850M protocol rather than Modbus.
        /// </summary>
        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.CE850M; }
        }

        /// <summary>
        /// Returning false means this meter has no numeric address. It is identified by
        /// AddressASCII instead.
        /// </summary>
        public override bool IsHasAddress
        {
            get { return false; }
        }

        /// <summary>
        /// Shows the text address editor for this device.
        /// </summary>
        public override Visibility addressASCIIVisibility
        {
            get { return Visibility.Visible; }
        }
        #region Additional variables

        private string _addressASCII;
        /// <summary>
        /// Text address of at most 20 characters. Longer input is silently cut to its first 20
        /// characters. Null throws, because Length is read before anything else. No change
        /// notification is raised.
        /// </summary>
        public string AddressASCII
        {
            get { return _addressASCII; }
            set
            {
                // For example, a 25-character string keeps characters 0 to 19. A string of 20
                // characters or fewer is stored as given.
                _addressASCII = value.Length > 20 ? value.Substring(0, 20) : value;
            }
        }

        /// <summary>
        /// Shows the note area, which displays NoteField.
        /// </summary>
        public override Visibility noteFieldVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Read-only note text taken from the localized resources. It is not stored per device.
        /// </summary>
        public string NoteField
        {
            get { return Localization.Ce6850mNote; }
        }

        #endregion

        /// <summary>
        /// The parameter list defines the meter's measurement positions in order, after the
        /// discrete poll state. There are no control commands.
        /// </summary>
        public Ce6850mDevice(Encm3V5ViewModel viewModel):base(viewModel)
        {
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                {                                                                    
                 
                   new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel), // Состояние входов дискретных сигналов

                    new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel), // Частота[Гц]

                    new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel), // Ток фазы А
                    new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel), // Ток фазы B
                    new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel), // Ток фазы C
                 
                    new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel), // Напряжение фазное А
                    new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel), // Напряжение фазное B
                    new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel), // Напряжение фазное C

                    new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, viewModel), // Напряжение линейное AB[В]
                    new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, viewModel), // Напряжение линейное BС[В]
                    new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel), // Напряжение линейное СА[В]

                    new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti,this,viewModel), // Активная мощность P фазы A [Вт]
                    new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti,this,viewModel), // Активная мощность P фазы B [Вт]
                    new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti,this,viewModel), // Активная мощность P фазы C [Вт]
                    new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti,this,viewModel), // Реактивная мощность Q фазы A [ВАр]
                    new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti,this,viewModel), // Реактивная мощность Q фазы B [ВАр]
                    new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti,this,viewModel), // Реактивная мощность Q фазы C [ВАр]
                    new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti,this,viewModel), // Полная мощность S фазы A [ВА]
                    new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti,this,viewModel), // Полная мощность S фазы B [ВА]
                    new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti,this,viewModel), // Полная мощность S фазы C [ВА]

                    new ParameterAddress("cos a", ParameterTypeEnum.Ti,this,viewModel), // Коэффициент мощности фазы А
                    new ParameterAddress("cos b", ParameterTypeEnum.Ti,this,viewModel), // Коэффициент мощности фазы B
                    new ParameterAddress("cos c", ParameterTypeEnum.Ti,this,viewModel), // Коэффициент мощности фазы C

                    new ParameterAddress(Localization.ActiveEnergyImportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel), // Активная энергия импортируемая [кВт*ч]
                    new ParameterAddress(Localization.ActiveEnergyExportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel), // Активная энергия экспортируемая [кВт*ч]
                    new ParameterAddress(Localization.ReactiveEnergyImportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel), // Реактивная энергия импортируемая [кВАр*ч]
                    new ParameterAddress(Localization.ReactiveEnergyExportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel), // Реактивная энергия экспортируемая [кВАр*ч]                    
                };

            // Init runs before the address is set. This is the opposite of the relays, which set
            // their password before Init.
            Init();

            // Starts with an empty text address. It is assigned through the setter, so it is never
            // null after construction.
            AddressASCII = "";
        }

        /// <summary>
        /// On a version change, the view is told to refresh the frequency-format visibility
        /// binding. The property itself is defined elsewhere.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("FreqTwoSignAfterDotVisibility");
        }

        /// <summary>
        /// No fields are copied here, so AddressASCII is not carried over from the source device.
        /// The cast still throws if the source is not a Ce6850mDevice.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var devcopy = (Ce6850mDevice)device;
        }

        #endregion
    }
}
