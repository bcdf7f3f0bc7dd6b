/*
 * Defines the view model for a Set3 device polled over FT3, with a text password and a parameter
 * list whose contents depend on feature checks against the owning view model. PasswordString edits
 * the first six bytes of the inherited Password buffer as code page 1251 text, padded with zeros.
 * The constructor adds the parameters in a fixed order and adds the optional groups (apparent
 * power, power factor with per-phase cosines, line voltages, and time) only when the matching
 * Encs3mV2Features check passes. It then calls Init and sets the default password. UpdateVersion
 * only raises a notification so that a bound view re-reads EnableSynchVisibility.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using Properties;
    using Localization = PeldeZa.Properties.Localization;

    public class Set3Device : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Set3;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;

        /// <summary>
        /// This is recomputed from the view model on every read and is not cached. A bound view
        /// sees a new value only after the notification that UpdateVersion raises.
        /// </summary>
        public override Visibility EnableSynchVisibility => Encs3mV2Features.DeviceDisableSynchVisibility(_viewModel);

        /// <summary>
        /// Both password visibilities are Visible, so the password controls are shown for this
        /// device type.
        /// </summary>
        public override Visibility PasswordVisibility => Visibility.Visible;
        public override Visibility PasswordStringVisibility => Visibility.Visible;

        /// <summary>
        /// Gives a text view of bytes 0 to 5 of Password. The setter writes to indexes 0 through 5,
        /// so Password must hold at least six bytes.
        /// </summary>
        public string PasswordString
        {
            // The getter takes at most six bytes, stops at the first zero byte and decodes the
            // rest as code page 1251. For example, the bytes 31 32 33 00 00 00 give "123". A zero
            // byte in the middle cuts off everything after it.
            get => Encoding.GetEncoding(1251).GetString(this.Password.Take(6).TakeWhile(x => x != 0).ToArray());
            set
            {
                // The whole string is encoded, but only the first six bytes are kept. For example,
                // "12345678" is stored as "123456".
                var data = Encoding.GetEncoding(1251).GetBytes(value).ToList();
                for (var i = 0; i < 6; i++)
                {
                    // Positions past the end of the encoded text are zeroed. Without this, setting
                    // "12" after "123456" would leave bytes 3456 behind, and the getter would
                    // return "123456" instead of "12".
                    if (i < data.Count)
                        this.Password[i] = data[i];
                    else
                        this.Password[i] = 0;
                }
                // The notification fires on every set, even when the bytes do not change.
                OnPropertyChanged(nameof(PasswordString));
            }
        }

        /// <summary>
        /// The list is built one Add at a time because some groups are conditional. As a result,
        /// later entries shift position. Indexes 0 to 8 are fixed: poll state, P, Pa to Pc, Q, Qa
        /// to Qc. With the apparent-power group, the power factor lands at index 13; without it,
        /// the power factor lands at index 9.
        /// </summary>
        public Set3Device(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>();
            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ActivePowerAbbreviation}, {Localization.UnitW}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ActivePowerPhaseA}, {Localization.UnitW}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ActivePowerPhaseB}, {Localization.UnitW}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ActivePowerPhaseC}, {Localization.UnitW}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ReactivePowerAbbreviation}, {Localization.UnitVar}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ReactivePowerPhaseA}, {Localization.UnitVar}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ReactivePowerPhaseB}, {Localization.UnitVar}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ReactivePowerPhaseC}, {Localization.UnitVar}", ParameterTypeEnum.Ti, this, viewModel));
            // Adds four apparent-power entries (total and phases A to C), but only when the view
            // model's feature check allows them.
            if (Encs3mV2Features.DeviceSetDeviceSAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress($"{Localization.ApparentPower}, {Localization.UnitVA}", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.ApparentPowerPhaseA}, {Localization.UnitVA}", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.ApparentPowerPhaseB}, {Localization.UnitVA}", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.ApparentPowerPhaseC}, {Localization.UnitVA}", ParameterTypeEnum.Ti, this, viewModel));
            }
            // The power factor and the three per-phase cosines are added together as one group, or
            // not added at all.
            if (Encs3mV2Features.DeviceSetDeviceCosAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress($"{Localization.PowerFactor}", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress($"cos a", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress($"cos b", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress($"cos c", ParameterTypeEnum.Ti, this, viewModel));
            }
            Parameters.Add(new ParameterAddress($"{Localization.VoltagePhaseA}, {Localization.UnitV}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.VoltagePhaseB}, {Localization.UnitV}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.VoltagePhaseC}, {Localization.UnitV}", ParameterTypeEnum.Ti, this, viewModel));
            // The three line voltages go between the phase voltages and the phase currents, and
            // are added only when this check passes.
            if (Encs3mV2Features.DeviceSetDeviceULineAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress($"{Localization.VoltageLineAB}, {Localization.UnitV}", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.VoltageLineBC}, {Localization.UnitV}", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.VoltageLineCA}, {Localization.UnitV}", ParameterTypeEnum.Ti, this, viewModel));
            }
            Parameters.Add(new ParameterAddress($"Ia, {Localization.UnitA}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ib, {Localization.UnitA}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ic, {Localization.UnitA}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.FrequencyAbbreviation}, {Localization.UnitHz}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ActiveEnergyImportAbbreviation}, {Localization.UnitWh}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ActiveEnergyExportAbbreviation}, {Localization.UnitWh}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ReactiveEnergyImportAbbreviation}, {Localization.UnitVarh}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"{Localization.ReactiveEnergyExportAbbreviation}, {Localization.UnitVarh}", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ku a, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ku b, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ku c, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ku ab, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ku bc, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ku ca, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"K2u, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"K0u, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ki a, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ki b, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Ki c, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"K2i, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"K0i, %", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"Т, °С", ParameterTypeEnum.Ti, this, viewModel));
            // The time entry is optional and, when present, is always the last entry in the list.
            if (Encs3mV2Features.Device_SetDevice_TimeParameterAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress($"{Localization.Time}, {Localization.UnitSec}", ParameterTypeEnum.Ti, this, viewModel));
            }

            // Init runs only after all the optional groups have been decided, so the list it sees
            // is already complete.
            Init();
            // The password is set through the setter after Init. This writes six '0' bytes into
            // Password, replacing any earlier content, and raises the notification.
            PasswordString = "000000";
        }

        /// <summary>
        /// Only re-notifies EnableSynchVisibility. The parameter list is not rebuilt, so the
        /// optional groups chosen in the constructor stay as they are when the version changes.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(EnableSynchVisibility));
        }
    }
}
