/*
 * Builds the parameter table for a MODBUS-polled device: a polling-state entry, 42 numbered
 * discrete inputs and eight error flags, then eight two-command control entries appended after the
 * initial collection. Each entry is constructed with this device and the shared view model, so
 * every parameter knows its owner and can reach the view model. The control entries come from the
 * shared factory in Encs3mV2Features, get a text for each of their two commands, and are added to
 * Parameters. Init runs only once the collection holds all 59 entries.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Класс устройства Альтей PT3
    /// </summary>
    public class AlteyDevice : Device
    {
        #region Тип, протокол
        /// <see cref="Device.Type"/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Altey;

        /// <see cref="Device.Protocol"/>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;
        #endregion

        /// <summary>
        /// Конструктор класса устройства Альтей PT3
        /// </summary>
        public AlteyDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Параметры устройства
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new(Localization.TsState,
                    ParameterTypeEnum.TsOprosa, this, viewModel),

                new($"{Localization.Input} 01",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 02",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 03",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 04",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 05",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 06",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 07",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 08",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 09",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 10",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 11",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 12",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 13",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 14",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 15",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 16",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 17",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 18",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 19",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 20",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 21",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 22",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 23",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 24",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 25",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 26",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 27",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 28",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 29",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 30",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 31",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 32",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 33",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 34",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 35",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 36",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 37",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 38",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 39",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 40",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 41",
                    ParameterTypeEnum.Ts, this, viewModel),
                new($"{Localization.Input} 42",
                    ParameterTypeEnum.Ts, this, viewModel),
                new(Localization.CpuError,
                    ParameterTypeEnum.Ts, this, viewModel),
                new(Localization.DeviсeError,
                    ParameterTypeEnum.Ts, this, viewModel),
                new(Localization.CommunicationError,
                    ParameterTypeEnum.Ts, this, viewModel),
                new(Localization.IoError,
                    ParameterTypeEnum.Ts, this, viewModel),
                new(Localization.RtcError,
                    ParameterTypeEnum.Ts, this, viewModel),
                new(Localization.FlashError,
                    ParameterTypeEnum.Ts, this, viewModel),
                new(Localization.ProjectFileError,
                    ParameterTypeEnum.Ts, this, viewModel),
                new(Localization.AddIoError,
                    ParameterTypeEnum.Ts, this, viewModel),
            };
            // Control entries are made by the shared factory and cast to ParameterAddressTuDouble
            // so their ListTu can be reached. The cast throws an InvalidCastException if the
            // factory returns any other type for this device. Each gets a label built from the
            // localized prefix and a two-digit number, 01 through 08, which continues the
            // zero-padded style of the input labels.
            var outOff1Tu = (ParameterAddressTuDouble)
            Encs3mV2Features.DeviceCreateParameterTu(viewModel, $@"{Localization.Tu} 01", this);

            var defenceFaultLogStartTu = (ParameterAddressTuDouble)
            Encs3mV2Features.DeviceCreateParameterTu(viewModel, $@"{Localization.Tu} 02", this);

            var tapPositionChangeTu = (ParameterAddressTuDouble)
            Encs3mV2Features.DeviceCreateParameterTu(viewModel, $@"{Localization.Tu} 03", this);

            var alarmsAcknowledgmentTu = (ParameterAddressTuDouble)
            Encs3mV2Features.DeviceCreateParameterTu(viewModel, $@"{Localization.Tu} 04", this);

            var holdDisturbRegTu = (ParameterAddressTuDouble)
            Encs3mV2Features.DeviceCreateParameterTu(viewModel, $@"{Localization.Tu} 05", this);

            var ownDevicesResetTu = (ParameterAddressTuDouble)
            Encs3mV2Features.DeviceCreateParameterTu(viewModel, $@"{Localization.Tu} 06", this);

            var faultClearingTu = (ParameterAddressTuDouble)
            Encs3mV2Features.DeviceCreateParameterTu(viewModel, $@"{Localization.Tu} 07", this);

            var voltageAutoregulationTu = (ParameterAddressTuDouble)
            Encs3mV2Features.DeviceCreateParameterTu(viewModel, $@"{Localization.Tu} 08", this);

            // Each control entry holds two commands, and slot 0 and slot 1 are labelled
            // separately. For Tu 01–03 the slots are opposite actions: switch on or off, settings
            // group 2 or 1, tap higher or lower. Indexing [0] and [1] requires the factory to
            // create at least two commands per entry, or these lines throw.
            outOff1Tu.ListTu[0].Description = Localization.SwitchOnCB;
            outOff1Tu.ListTu[1].Description = Localization.SwitchOffCB;
            defenceFaultLogStartTu.ListTu[0].Description = Localization.ActivateSettingsGroup2;
            defenceFaultLogStartTu.ListTu[1].Description = Localization.ActivateSettingsGroup1;
            tapPositionChangeTu.ListTu[0].Description = Localization.ChangeTapPositionHigher;
            tapPositionChangeTu.ListTu[1].Description = Localization.ChangeTapPositionLower;
            alarmsAcknowledgmentTu.ListTu[0].Description = Localization.Acknowledge;
            // From Tu 04 to Tu 08 only slot 0 names an action. Slot 1 of each of these is given an
            // empty description instead of a localized text.
            alarmsAcknowledgmentTu.ListTu[1].Description = "";
            holdDisturbRegTu.ListTu[0].Description = Localization.StartFaultRecorder;
            holdDisturbRegTu.ListTu[1].Description = "";
            ownDevicesResetTu.ListTu[0].Description = Localization.ResetOverheatCounter;
            ownDevicesResetTu.ListTu[1].Description = "";
            faultClearingTu.ListTu[0].Description = Localization.ResetProtectionTripCounter;
            faultClearingTu.ListTu[1].Description = "";
            voltageAutoregulationTu.ListTu[0].Description = Localization.DeactivateLoadSheddingProtection;
            voltageAutoregulationTu.ListTu[1].Description = "";

            // The commands are appended after the 51 entries from the initializer, so they occupy
            // positions 51–58 of Parameters in the order Tu 01 to Tu 08. Their descriptions are
            // set before they are added, so the entries go into the collection already fully
            // labelled.
            Parameters.Add(outOff1Tu);
            Parameters.Add(defenceFaultLogStartTu);
            Parameters.Add(tapPositionChangeTu);
            Parameters.Add(alarmsAcknowledgmentTu);
            Parameters.Add(holdDisturbRegTu);
            Parameters.Add(ownDevicesResetTu);
            Parameters.Add(faultClearingTu);
            Parameters.Add(voltageAutoregulationTu);

            // Init is called last, once the collection is complete, so whatever it does with
            // Parameters sees the polling-state entry, the inputs, the error flags and all eight
            // commands.
            Init();
        }
    }
}
