/*
 * Describes a CE30x meter's settings for the editor. The device reports no numeric address.
 * Instead it shows an ASCII address field capped at 20 characters, a list of request types and a
 * note field. The constructor builds 22 parameters and ten request types, all of them enabled.
 * CopySpecific copies the request enable flags from another device of the same type, matching
 * entries by position. CeRequestType is one entry of that list and carries the flag that gets
 * copied.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;

    /// <summary>
    /// One named request the device can send, with a switch for whether it is used and a
    /// description for display.
    /// </summary>
    public class CeRequestType
    {
        public CeRequestType(string name, bool isEnable, string description)
        {
            Name = name;
            IsEnable = isEnable;
            Description = description;
        }

        public string Name { get; set; }

        public bool IsEnable { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Copy takes only IsEnable from the source, so this entry keeps its own Name and
        /// Description.
        /// </summary>
        public virtual void Copy(CeRequestType type)
        {
            IsEnable = type.IsEnable;
        }
    }

    public class Ce30xDevice : Device
    {
        #region Properties

        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ce30x; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.CE850M; }
        }

        public override bool IsHasAddress
        {
            get { return false; }
        }

        /// <summary>
        /// Holds the text kept by AddressASCII, already cut to at most 20 characters.
        /// </summary>
        private string _addressASCII;

        public override Visibility addressASCIIVisibility => Visibility.Visible;

        public string AddressASCII
        {
            get
            {
                return _addressASCII;
            }
            set
            {
                // Longer text is cut to its first 20 characters: a 25-character string keeps
                // characters 0–19, and a 12-character one is kept whole. Null stays null, because
                // null?.Length > 20 compares null with 20, which is false.
                _addressASCII =  value?.Length > 20 ? value.Substring(0, 20) : value;
            }
        }

        public override Visibility requestTypeVisibility => Visibility.Visible;

        /// <summary>
        /// The constructor fills this with ten entries in a fixed order. CopySpecific depends on
        /// that order, because it pairs entries by index and not by Name.
        /// </summary>
        public List<CeRequestType> ListRequestType { get; set; } 


        public override Visibility noteFieldVisibility => Visibility.Visible;

        public string NoteField => Properties.Localization.Ce6850mNote;


        #endregion Properties

        #region Конструкторы

        public Ce30xDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Holds 22 entries: the TsOprosa state item first, then 21 Ti measurements. These are
            // frequency, then current, voltage, power factor, active power, active energy,
            // reactive power and reactive energy.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Properties.Localization.TsState,                            ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Properties.Localization.FrequencyWithUnitHz,                ParameterTypeEnum.Ti,  this, viewModel),  // Frequency
                new ParameterAddress("Ia, A",                                                    ParameterTypeEnum.Ti,  this, viewModel),  // Current phase A
                new ParameterAddress("Ib, A",                                                    ParameterTypeEnum.Ti,  this, viewModel),  // Current phase B
                new ParameterAddress("Ic, A",                                                    ParameterTypeEnum.Ti,  this, viewModel),  // Current phase C
                new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV,             ParameterTypeEnum.Ti,  this, viewModel),  // Voltage phase A
                new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV,             ParameterTypeEnum.Ti,  this, viewModel),  // Voltage phase B
                new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV,             ParameterTypeEnum.Ti,  this, viewModel),  // Voltage phase C
                new ParameterAddress("cos",                                                      ParameterTypeEnum.Ti,  this, viewModel),
                new ParameterAddress("cos a",                                                    ParameterTypeEnum.Ti,  this, viewModel),
                new ParameterAddress("cos b",                                                    ParameterTypeEnum.Ti,  this, viewModel),
                new ParameterAddress("cos c",                                                    ParameterTypeEnum.Ti,  this, viewModel),
                new ParameterAddress(Properties.Localization.ActivePowerPhaseA + ", " + Properties.Localization.UnitkW, ParameterTypeEnum.Ti,  this, viewModel),  // Active power A
                new ParameterAddress(Properties.Localization.ActivePowerPhaseB + ", " + Properties.Localization.UnitkW, ParameterTypeEnum.Ti, this, viewModel),   // Active power B
                new ParameterAddress(Properties.Localization.ActivePowerPhaseC + ", " + Properties.Localization.UnitkW, ParameterTypeEnum.Ti, this, viewModel),   // Active power C
                new ParameterAddress(Properties.Localization.ActiveEnergyImportWithUnitKVarH,    ParameterTypeEnum.Ti,  this, viewModel),  // Energy direct active
                new ParameterAddress(Properties.Localization.ActiveEnergyExportWithUnitKVarH,    ParameterTypeEnum.Ti,  this, viewModel),  // Energy reverse active
                new ParameterAddress(Properties.Localization.ReactivePowerPhaseA + ", " + Properties.Localization.Unitkvar, ParameterTypeEnum.Ti, this, viewModel),  // Reactive power A
                new ParameterAddress(Properties.Localization.ReactivePowerPhaseB + ", " + Properties.Localization.Unitkvar, ParameterTypeEnum.Ti, this, viewModel),  // Reactive power B
                new ParameterAddress(Properties.Localization.ReactivePowerPhaseC + ", " + Properties.Localization.Unitkvar, ParameterTypeEnum.Ti, this, viewModel),  // Reactive power C
                new ParameterAddress(Properties.Localization.ReactiveEnergyImportWithUnitKVarH,  ParameterTypeEnum.Ti,  this, viewModel),  // Energy direct reactive
                new ParameterAddress(Properties.Localization.ReactiveEnergyExportWithUnitKVarH,  ParameterTypeEnum.Ti,  this, viewModel),  // Energy reverse reactive
            };

            // Init runs once Parameters holds the full list and before ListRequestType is
            // assigned, so anything it does cannot see the request types yet.
            Init();

            // Every request starts enabled. Each pairs a request name with a localized
            // description, except the cos entry, which uses the literal text.
            ListRequestType = new List<CeRequestType>()
            {
                new CeRequestType("FREQU", true, Properties.Localization.Frequency),
                new CeRequestType("CURRE", true, Properties.Localization.Current),
                new CeRequestType("VOLTA", true, Properties.Localization.Voltage),
                new CeRequestType("COS_f", true, "cos"),
                new CeRequestType("POWPP", true, Properties.Localization.ActivePower),
                new CeRequestType("ET0PE", true, Properties.Localization.ActiveEnergyImport),
                new CeRequestType("ET0PI", true, Properties.Localization.ActiveEnergyExport),
                new CeRequestType("POWPQ", true, Properties.Localization.ReactivePower),
                new CeRequestType("ET0QE", true, Properties.Localization.ReactiveEnergyImport),
                new CeRequestType("ET0QI", true, Properties.Localization.ReactiveEnergyExport),
            };
        }

        #endregion Конструкторы
        /// <summary>
        /// The cast throws InvalidCastException when device is not a Ce30xDevice. The loop copies
        /// IsEnable index by index, so the source list must have at least as many entries as this
        /// one. Both lists come from the same constructor, so entry i means the same request on
        /// both sides.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            Ce30xDevice srcDevice = (Ce30xDevice)device;

            for (int i = 0; i < ListRequestType.Count; i++)
            {
                ListRequestType[i].IsEnable = srcDevice.ListRequestType[i].IsEnable;
            }
        }
    }
}
