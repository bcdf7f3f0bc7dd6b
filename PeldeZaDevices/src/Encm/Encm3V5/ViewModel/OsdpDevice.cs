/*
 * Represents a device reached over the OSDP protocol, which reports unlimited parameters and an
 * address. The device address is entered in decimal or hex and capped at 126. The TS count is
 * capped at 255 and drives the dynamic Ts parameters. The constructor seeds a single polling-state
 * parameter and then calls Init.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Устройство обмена с внешним устройством.
    /// </summary>
    public class OsdpDevice:Device
    {
        /// <summary>
        /// Тип устройства
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Osdp; }
        }

        /// <summary>
        /// Порт
        /// </summary>
        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                return TypePollingProtocolEnum.OSDP;
            }
        }

        /// <summary>
        /// Видимость настроек ОСДП
        /// </summary>
        public override bool OsdpSettingAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Безлимитное число ТС и ТИ
        /// </summary>
        public override bool IsUnLimitedParameters
        {
            get { return true; }
        }

        /// <summary>
        /// Есть адрес
        /// </summary>
        public override bool IsHasAddress
        {
            get { return true; }
        }
        
        #region Параметры, не привязанные к свойствам
        /// <summary>
        /// Строка адреса устройства
        /// </summary>
        public override string DeviceAddressString
        {
            get { return DeviceAddress.ToString(); }
            set
            {
                // Falls back to the current address on invalid text, then caps it at 126, e.g.
                // "200" becomes 126. Both notifications are raised so the decimal and hex fields
                // stay in step.
                DeviceAddress = InputValueValidator.ConvertToByteValid(value, (byte)DeviceAddress);
                if (DeviceAddress > 126)
                {
                    DeviceAddress = 126;
                }
                OnPropertyChanged("DeviceAddressString");
                OnPropertyChanged("DeviceAddressHexString");
            }
        }

        /// <summary>
        /// Строка адреса устройства в hex-формате
        /// </summary>
        public override string DeviceAddressHexString
        {
            // Shown in uppercase hex padded to two digits, e.g. 10 is shown as "0x0Ah".
            get { return $"0x{(string.Format("{0:X}", DeviceAddress)).PadLeft(2, '0')}h"; }
            set
            {
                // The hex path uses the same fallback and the same cap of 126 as the decimal
                // setter.
                DeviceAddress = InputValueValidator.ConvertToByteHexValid(value, (byte)DeviceAddress);
                if (DeviceAddress > 126)
                {
                    DeviceAddress = 126;
                }
                OnPropertyChanged("DeviceAddressString");
                OnPropertyChanged("DeviceAddressHexString");
            }
        }
        #endregion


        /// <summary>
        /// Видимость ТС
        /// </summary>
        public override Visibility NumTsVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Количество ТС
        /// </summary>
        public override ushort NumTs
        {
            get { return _numTC; }
            set
            {
                // Any count of 255 or more becomes 255 before the dynamic Ts parameters are
                // rebuilt.
                value = (value >= 255) ? (ushort)255 : value;
                SetNumTsWithoutUpdate(value);
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
            }
        }

        public OsdpDevice(Encm3V5ViewModel viewModel):base(viewModel)
        {
            // Only the polling-state parameter exists before Init; the Ts entries come from the
            // NumTs path.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState,ParameterTypeEnum.TsOprosa,this,viewModel)
            };

            Init();
        }

        /// <summary>
        /// Обновление версии
        /// </summary>
        public override void UpdateVersion()
        {
            // Does nothing for this device type.
            return;
        }


        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException for a target that is not an OsdpDevice, before
            // the base copy runs.
            var dev = (OsdpDevice)device;
            base.CopySpecific(device);
        }
    }
}
