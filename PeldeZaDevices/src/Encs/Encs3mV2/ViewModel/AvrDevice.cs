/*
 * Builds the view model for an АВР device that has no polling protocol of its own. It hides the
 * common settings, shows the АВР panel and passes through the view model's AvrSettings. The
 * constructor builds a fixed list of eighteen parameters and then calls Init.
 */
using System;
using System.Collections.ObjectModel;
using PeldeZa.Properties;
using System.Windows;
using Connection;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    //Устройство авр
    public class AvrDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Avr;
        /// <summary>
        /// Protocol None: no polling protocol is set for this device type.
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.None;
        /// <summary>
        /// The common settings are collapsed while the АВР panel below is made visible instead.
        /// </summary>
        public override Visibility CommonSettingsVisibility => Visibility.Collapsed;
        public override Visibility AvrVisibility => Visibility.Visible;
        /// <summary>
        /// Read from the view model on every access rather than stored in the device; a subclass
        /// may override it.
        /// </summary>
        public virtual AvrSettings AvrSettings => _viewModel.AvrSettings;
        
        public AvrDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Eighteen entries. The TsOprosa poll state comes first, then sixteen Ts status flags
            // for outcome, timeout and confirmation errors, and last a TU command parameter built
            // by Encs3mV2Features.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState,ParameterTypeEnum.TsOprosa,this,_viewModel),
                new ParameterAddress("АВР выполнено успешно", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("АВР первышение таймаута", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ошибка устройства", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ошибка положения выключателя", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Превышение таймаута ТУ включения ОЦ", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ошибка подтверждения ТУ включения ОЦ", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Превышение таймаута ТУ СВН", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ошибка подтверждения ТУ отключения СВН", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Превышение таймаута ТУ включения ШВН А", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ошибка подтверждения ТУ включения ШВН А", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Превышение таймаута ТУ включения ШВН Б", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ошибка подтверждения ТУ включения ШВН Б", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Превышение таймаута ТУ отключения ОЦ", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ошибка подтверждения ТУ отключения ОЦ", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("АВР не готов", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("АВР восстановить - готово", ParameterTypeEnum.Ts, this, viewModel),
                Encs3mV2Features.DeviceCreateParameterTu(viewModel, "ТУ АВР", this),
            };
            // Init runs only after the full list has been assigned.
            Init();
        }
    }
}
