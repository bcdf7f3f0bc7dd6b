/*
 * Defines a key DO device that has no polling protocol (None). It exposes a polling-state flag,
 * sixteen discrete Ts channels, a current DO priority measurement and a key-capture double TU
 * command. The constructor builds the parameter list, calls Init, and only then sets
 * DisableTsOprosa. Copying between devices goes through the CopySpecific override.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class KeyDODevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.KeyDO; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.None; }
        }

        public KeyDODevice(Encs3mEXViewModel viewModel)
            : base(viewModel)
        {
            // There are nineteen entries in a fixed order: the TsOprosa state at position 0, Ts
            // channels 01 to 16 at positions 1 to 16, the priority Ti at 17 and the key-capture TU
            // at 18.
            Parameters = new ObservableCollection<ParameterAddress>
                {
                    new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 01", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 02", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 03", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 04", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 05", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 06", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 07", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 08", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 09", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 10", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 11", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 12", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 13", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 14", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 15", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.Channel + " 16", ParameterTypeEnum.Ts, this, viewModel),
                    new ParameterAddress(Localization.CurrentDoPriority, ParameterTypeEnum.Ti, this, viewModel),
                    new ParameterAddressTuDouble(Localization.KeyCapture, this, viewModel)
                };

            // Init follows the assignment of Parameters, so it works on the full nineteen-entry
            // list.
            Init();

            // This is set after Init, so whatever Init does runs while the flag still has its
            // prior value; the flag ends up true only once construction has finished.
            DisableTsOprosa = true;
        }

        /// <summary>
        /// The source is cast to KeyDODevice, so passing any other Device type throws
        /// InvalidCastException. No field is read from the cast result.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            KeyDODevice clone = (KeyDODevice)device;
        }
    }
}
