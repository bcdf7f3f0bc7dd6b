/*
 * Describes a device with no polling protocol whose parameter list is fixed at construction. The
 * list holds one polling-state entry, sixteen TS signals with fixed Russian captions, and one TU
 * control built by Encm3V5Features. Its AVR settings are read from the owning view model rather
 * than held per device. The common settings are hidden while the AVR-specific ones are shown.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Encs;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class AvrDevice : Device
    {
        #region override properties

        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Avr; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            // Reports no polling protocol, unlike the Modbus devices in this namespace.
            get { return TypePollingProtocolEnum.None; }
        }

        public override Visibility CommonSettingsVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override Visibility AvrVisibility
        {
            get { return Visibility.Visible; }
        }
        #endregion

        /// <summary>
        /// Reads the settings object from the view model on every access instead of keeping its own
        /// copy. Subclasses may override this.
        /// </summary>
        public virtual AvrSettings AvrSettings
        {
            get { return _viewModel.AvrSettings; }
        }

        public AvrDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // The list is built once here and is never rebuilt in this class: the state entry
            // comes first, then the sixteen TS signals, with the TU control last.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
            {
                 new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa,this, _viewModel),
                 new ParameterAddressTs("АВР выполнено успешно", this,viewModel),
                 new ParameterAddressTs("АВР первышение таймаута", this,viewModel),
                 new ParameterAddressTs("Ошибка устройства", this,viewModel),
                 new ParameterAddressTs("Ошибка положения выключателя", this,viewModel),
                 new ParameterAddressTs("Превышение таймаута ТУ включения ОЦ", this,viewModel),
                 new ParameterAddressTs("Ошибка подтверждения ТУ включения ОЦ", this,viewModel),
                 new ParameterAddressTs("Превышение таймаута ТУ СВН", this,viewModel),
                 new ParameterAddressTs("Ошибка подтверждения ТУ отключения СВН", this,viewModel),
                 new ParameterAddressTs("Превышение таймаута ТУ включения ШВН А", this,viewModel),
                 new ParameterAddressTs("Ошибка подтверждения ТУ включения ШВН А", this,viewModel),
                 new ParameterAddressTs("Превышение таймаута ТУ включения ШВН Б", this,viewModel),
                 new ParameterAddressTs("Ошибка подтверждения ТУ включения ШВН Б", this,viewModel),
                 new ParameterAddressTs("Превышение таймаута ТУ отключения ОЦ", this,viewModel),
                 new ParameterAddressTs("Ошибка подтверждения ТУ отключения ОЦ", this,viewModel),
                 new ParameterAddressTs("АВР не готов", this,viewModel),
                 new ParameterAddressTs("АВР восстановить - готово", this,viewModel),
                 Encm3V5Features.DeviceCreateParameterTu(viewModel, "ТУ АВР", this),
            };
            // Init is called only after Parameters is filled, so it works on the complete list.
            Init();
        }
    }
}
