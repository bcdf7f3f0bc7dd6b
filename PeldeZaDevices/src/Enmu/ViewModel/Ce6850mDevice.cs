/*
 * Describes a Ce6850m unit polled with the CE850M protocol as a Device. It switches off the
 * numeric address and shows a text address field and a fixed note instead. Its point list holds
 * the poll-state entry and measurements only, with no TU commands. AddressASCII keeps at most 20
 * characters. The constructor builds the list, calls Init(), and only then sets the text address
 * to an empty string.
 */
using System;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Ce6850mDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Ce6850m;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.CE850M;

        /// <summary>
        /// The numeric address is switched off here, while the ASCII address field is made visible.
        /// </summary>
        public override bool IsHasAddress => false;
        public override Visibility addressASCIIVisibility => Visibility.Visible;
        /// <summary>
        /// Stays null until the constructor assigns an empty string after Init().
        /// </summary>
        private string _addressASCII;
        public string AddressASCII
        {
            get => _addressASCII;
            set
            {
                // Longer input is cut to its first 20 characters, so a 25-character string keeps
                // characters 0 to 19; a null value throws on Length. No change notification is
                // raised.
                _addressASCII = value.Length > 20 ? value.Substring(0, 20) : value;
            }
        }

        public override Visibility noteFieldVisibility => Visibility.Visible;

        /// <summary>
        /// Read-only localized text that is displayed because noteFieldVisibility is Visible.
        /// </summary>
        public string NoteField => Localization.Ce6850mNote;


        public Ce6850mDevice(EnmuViewModel viewModel) : base(viewModel)
        {
            // Only the TsOprosa poll-state entry and Ti measurements: frequency in Hz, phase
            // currents, phase and line voltages in V, per-phase active, reactive and apparent
            // power, per-phase cos, and imported and exported active and reactive energy.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
            {
                //TC
                new ParameterAddress (Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                //TI
                new ParameterAddress (Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("cos a", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("cos b", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("cos c", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ActiveEnergyImportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ActiveEnergyExportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ReactiveEnergyImportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ReactiveEnergyExportWithUnitKVarH, ParameterTypeEnum.Ti, this, viewModel),
            };

            Init();

            // Assigned after Init(), so the backing field is still null while Init runs; the empty
            // string is stored as is, since it is under the 20-character limit.
            AddressASCII = "";
        }

        /// <summary>
        /// The only effect of this override is a change notification for the inherited
        /// FreqTwoSignAfterDotVisibility.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(FreqTwoSignAfterDotVisibility));
        }

        public override void CopySpecific(Device device)
        {
            // Only the cast has an effect: a device of another type throws InvalidCastException,
            // and no value is copied from dev.
            Ce6850mDevice dev = (Ce6850mDevice)device;
        }
    }
}
