/*
 * Describes a Ce30x meter polled over the CE850M protocol. Its address is given as ASCII text of
 * up to 20 characters. The constructor builds a fixed parameter set: one polling-state Ts
 * parameter followed by 21 Ti measurements (frequency, phase currents and voltages, cos values,
 * active and reactive power per phase, and import/export energies). It calls Init only after that
 * set exists, and then adds ten request types that are all enabled by default. CopySpecific
 * carries over only those enable flags, matching the entries by position.
 */
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Ce30xDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Ce30x;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.CE850M;
        public override bool IsHasAddress => false;
        public override Visibility addressASCIIVisibility => Visibility.Visible;

        private string _addressASCII;
        public string AddressASCII
        {
            get { return _addressASCII; }
            // Keeps the first 20 characters of longer input, so a 25-character string is stored as
            // its first 20. Null passes through unchanged, because the null-conditional Length
            // comparison is false.
            set { _addressASCII = (value?.Length > 20) ? value.Substring(0, 20) : value; }
        }
        public override Visibility requestTypeVisibility => Visibility.Visible;
        public List<CeRequestType> ListRequestType { get; set; }

        public override Visibility noteFieldVisibility => Visibility.Visible;
        public string NoteField => Localization.Ce6850mNote;

        public Ce30xDevice(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseA + ", " + Localization.UnitkW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseB + ", " + Localization.UnitkW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseC + ", " + Localization.UnitkW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyImportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyExportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseA + ", " + Localization.Unitkvar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseB + ", " + Localization.Unitkvar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseC + ", " + Localization.Unitkvar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyImportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyExportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel),
            };
            // Runs after Parameters is filled, so the base initialisation sees the complete
            // parameter set.
            Init();

            ListRequestType = new List<CeRequestType>()
            {
                new CeRequestType("FREQU", true, Localization.Frequency),
                new CeRequestType("CURRE", true, Localization.Current),
                new CeRequestType("VOLTA", true, Localization.Voltage),
                new CeRequestType("COS_f", true, "cos"),
                new CeRequestType("POWPP", true, Localization.ActivePower),
                new CeRequestType("ET0PE", true, Localization.ActiveEnergyImport),
                new CeRequestType("ET0PI", true, Localization.ActiveEnergyExport),
                new CeRequestType("POWPQ", true, Localization.ReactivePower),
                new CeRequestType("ET0QE", true, Localization.ReactiveEnergyImport),
                new CeRequestType("ET0QI", true, Localization.ReactiveEnergyExport),
            };
        }

        /// <summary>
        /// The cast throws if the source is not a Ce30xDevice. Flags are copied index by index, so
        /// both lists must have the same order and the source at least as many entries. Both
        /// conditions hold when both lists come from this constructor.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var itemFrom = (Ce30xDevice)device;
            for (int i = 0; i < ListRequestType.Count; i++)
                ListRequestType[i].IsEnable = itemFrom.ListRequestType[i].IsEnable;
        }
    }

    /// <summary>
    /// A named request that the device can enable or disable, with a text shown to the user.
    /// </summary>
    public class CeRequestType
    {
        public string Name { get; set; }
        public bool IsEnable { get; set; }
        public string Description { get; set; }

        public CeRequestType(string name, bool isEnable, string description)
        {
            Name = name;
            IsEnable = isEnable;
            Description = description;
        }

        /// <summary>
        /// Copies only the enable flag; Name and Description stay as this instance was built.
        /// </summary>
        public virtual void Copy(CeRequestType type)
        {
            IsEnable = type.IsEnable;
        }
    }
}
