/*
 * Defines the Enip device type, polled over FT3, with a fixed table of 54 parameters: 9 state
 * inputs, 43 measured values and 2 control outputs. It builds on the base device by swapping the
 * default one-entry parameter list for this table and building the channel addresses again. It
 * shows the additional-parameters section and the current/voltage filter, and leaves the frequency
 * filter hidden. When copying, it first takes the filter flag from another Enip device, and the
 * base copy then does the rest.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;
using System.Windows;
using static PeldeZa.Devices.Enkm.EnkmV2.ViewModel.EnkmV2Features;
namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnipDevice : Device
    {
        /// <summary>
        /// The base constructor runs first: it sets a one-entry list and calls Init on it. This
        /// body then throws that list away.
        /// </summary>
        public EnipDevice(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            // The order of this table is its contract, because the base Copy pairs parameters by
            // index. Entries with the same label, such as the two "W act+fix, Wh", are separate
            // parameters told apart only by their place in the list.
            Parameters = new ObservableCollection<ParameterAddress>()
                {
                        new ParameterAddress($"{Localization.Ts} 01",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 02",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 03",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 04",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 05",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 06",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 07",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 08",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress(Localization.FrequencyWithUnitHz,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"Ia, A",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"Ib, A",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ActivePowerTotalWithUnitW,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"Ic, A",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ActiveEnergyImportWithUnitVarH,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ActiveEnergyExportWithUnitVarH,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ReactiveEnergyImportWithUnitVarH,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ReactiveEnergyExportWithUnitVarH,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"W act+fix, Wh",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"W act+fix, Wh",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"W react+fix, VarH",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"W react+fix, VarH",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"dW act+fix, Wh",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"dW act+fix, Wh",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"dW react+fix, VarH",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"dW react+fix, VarH",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.VoltageLineAverageWithUnitV,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.VoltagePhaseAverageWithUnitV,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.CurrentAverageWithUnitA,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.VoltageLineCAWithUnitV,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"cos a",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"cos b",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"cos c",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.CosinusAverage,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.VoltageFirstHarmonicWithUnitV,ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"I1_, A",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.TsState ,ParameterTypeEnum.Ts, this, viewModel),

                        new ParameterAddress($"{Localization.Tu} 01", ParameterTypeEnum.Tu, this, viewModel),
                        new ParameterAddress($"{Localization.Tu} 02", ParameterTypeEnum.Tu, this, viewModel)
                    };
            // Needed because the base Init only filled channel addresses for the list that this
            // table just replaced.
            Init();
        }
        /// <summary>
        /// Name and TypeString get their text from this value through GetPollingDeviceDescription.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Enip;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;
        #region Дополнительные настройки
        public override Visibility AdditionalParametersVisibility => Visibility.Visible;
        #endregion
        #region Фильтры
        /// <summary>
        /// Only the current/voltage filter is shown. FilterFreq keeps the base Collapsed value, but
        /// its byte is still copied along with Password.
        /// </summary>
        public override Visibility FilterAmpVoltVisibility => Visibility.Visible;
        #endregion
        #region Process
        /// <summary>
        /// Left empty.
        /// </summary>
        public override void UpdateVersion()
        {        
        }
        #endregion

        #region Copy
        /// <summary>
        /// The cast throws if the source is not an EnipDevice, so copying into this type needs a
        /// source of the same type. Setting FilterAmpVolt writes Password[0] and raises its
        /// notification. The base Copy then replaces Password with the source bytes anyway.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            EnipDevice enipDevice = (EnipDevice)device;
            FilterAmpVolt = enipDevice.FilterAmpVolt;
        }
        #endregion
    }
}
