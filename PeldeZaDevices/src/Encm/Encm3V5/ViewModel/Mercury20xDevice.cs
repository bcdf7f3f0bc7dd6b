/*
 * Describes a meter polled over CE850M that holds its numeric address as a uint and shows it to
 * the UI as decimal and hex text. Both text setters parse into Address through InputValueValidator
 * and then announce both strings, so editing either field keeps the other in sync. The parameter
 * list is fixed at one TsOprosa entry and 17 Ti measurements.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Mercury20xDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Mercury20x; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.CE850M; }
        }

        /// <summary>
        /// The only stored address state; both string properties are derived from it on each read.
        /// </summary>
        public uint Address { get; set; }

        public override string DeviceAddressString
        {
            get { return Address.ToString(); }
            set
            {
                // The current Address is passed to the validator together with the text, and the
                // result replaces Address.
                Address = InputValueValidator.ConvertToUint32Valid(value, Address);
                OnPropertyChanged(nameof(DeviceAddressString));
                OnPropertyChanged(nameof(DeviceAddressHexString));
            }
        }

        public override string DeviceAddressHexString
        {
            // Uppercase hex, padded to at least two digits and wrapped as 0x...h: 10 gives 0x0Ah
            // and 300 gives 0x12Ch.
            get { return $"0x{string.Format("{0:X}", Address).PadLeft(2, '0')}h"; }
            set
            {
                // Same pattern as the decimal setter, using the hex parser; both strings are
                // re-announced because both derive from Address.
                Address = InputValueValidator.ConvertToUint32HexValid(value, Address);
                OnPropertyChanged(nameof(DeviceAddressString));
                OnPropertyChanged(nameof(DeviceAddressHexString));
            }
        }

        public Mercury20xDevice(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            // Electrical quantities come first, then active and then reactive energy, each as a
            // total followed by tariffs 1 to 4. There are no Ts or Tu entries.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress($"U, {Localization.UnitV}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"I, {Localization.UnitA}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"P, {Localization.UnitW}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"Q, {Localization.UnitVar}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"cos", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"S, {Localization.UnitVA}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.FrequencyWithUnitHz}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"W\u2219h {Localization.TotalShort}, {Localization.UnitWh}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"W\u2219h 1 {Localization.Tariff}, {Localization.UnitWh}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"W\u2219h 2 {Localization.Tariff}, {Localization.UnitWh}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"W\u2219h 3 {Localization.Tariff}, {Localization.UnitWh}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"W\u2219h 4 {Localization.Tariff}, {Localization.UnitWh}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"var\u2219h {Localization.TotalShort}, {Localization.UnitVarh}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"var\u2219h 1 {Localization.Tariff}, {Localization.UnitVarh}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"var\u2219h 2 {Localization.Tariff}, {Localization.UnitVarh}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"var\u2219h 3 {Localization.Tariff}, {Localization.UnitVarh}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"var\u2219h 4 {Localization.Tariff}, {Localization.UnitVarh}", ParameterTypeEnum.Ti, this, viewModel),
            };

            Init();
        }

        public override void UpdateVersion()
        {
            // Raises the inherited frequency-format visibility so bindings re-read it after a
            // version change.
            OnPropertyChanged(nameof(FreqTwoSignAfterDotVisibility));
        }

        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException for any other device type; no fields are
            // copied.
            Mercury20xDevice deviceTyped = (Mercury20xDevice)device;
        }
    }
}
