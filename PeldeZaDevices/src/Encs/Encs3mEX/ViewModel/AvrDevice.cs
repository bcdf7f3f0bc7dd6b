/*
 * Describes a device with no polling protocol that hides the common settings panel and shows an
 * AVR panel, taking its settings from the shared view model rather than storing its own. Its
 * constructor builds a fixed list: the polling status entry, sixteen status signals with fixed
 * Russian labels, and one double command entry, then calls Init.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class AvrDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Avr;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.None;

        public override Visibility CommonSettingsVisibility => Visibility.Collapsed;

        public override Visibility AvrVisibility => Visibility.Visible;

        /// <summary>
        /// Read through to the view model on every access, so all AvrDevice instances sharing one
        /// view model see the same settings object; virtual so a subclass can supply another.
        /// </summary>
        public virtual AvrSettings AvrSettings { get => _viewModel.AvrSettings; }

        public AvrDevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // The list does not depend on any setting, so it is built once here; the final entry
            // uses the ParameterAddressTuDouble type in place of the status type used by the
            // others.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                new ParameterAddress
                    ("АВР выполнено успешно", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("АВР первышение таймаута", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Ошибка устройства", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Ошибка положения выключателя", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Превышение таймаута ТУ включения ОЦ", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Ошибка подтверждения ТУ включения ОЦ", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Превышение таймаута ТУ СВН", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Ошибка подтверждения ТУ отключения СВН", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Превышение таймаута ТУ включения ШВН А", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Ошибка подтверждения ТУ включения ШВН А", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Превышение таймаута ТУ включения ШВН Б", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Ошибка подтверждения ТУ включения ШВН Б", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Превышение таймаута ТУ отключения ОЦ", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("Ошибка подтверждения ТУ отключения ОЦ", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("АВР не готов", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress
                    ("АВР восстановить - готово", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddressTuDouble
                    ("ТУ АВР", this, viewModel)
            };

            // Init runs only after the full list is assigned.
            Init();
        }
    }
}
