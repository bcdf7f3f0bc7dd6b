/*
 * Configures a device polled over MODBUS, exposing register addresses and a register password as
 * editable numbers packed into the inherited Password buffer. Four 16-bit values share that buffer
 * two bytes each: password register address at bytes 0-1, password at 2-3, TU start register at
 * 4-5 and confirmation register at 6-7. Each is written with BitConverter and read back the same
 * way. Each numeric property has a string twin for text input plus an Update method that raises
 * change notifications for both. The register order choice and the time-sync register address are
 * held in their own fields, and CopySpecific carries all six values over from another instance.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
	public class SiriusDevice : Device
    {
        #region prop

        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Sirius; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.MODBUS; }
        }

        /// <summary>
        /// Collapsed when Encm3V5Features reports that the view model does not support sync
        /// settings for this device, Visible otherwise; unlike the constant visibilities in
        /// SetDevice, the answer can change with the view model.
        /// </summary>
        public override Visibility EnableSynchVisibility
        {
            get
            {
                if (!Encm3V5Features.Device_Sirius_Synch_IsSupportSettings(_viewModel))
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public override Visibility SiriusSettingsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override bool IsHasGroups
        {
            get { return false; }
        }

        #region адрес парольного регистра

        public string RegisterPasswordAddressDescription { get { return Localization.PasswordRegisterAddress; } }

        public string RegisterPasswordAddressToolTip { get { return Localization.DeviceSiriusRegisterPasswordAddressToolTip; } }

        /// <summary>
        /// Bytes 0-1 of Password; BitConverter uses the machine's byte order in both directions, so
        /// on a little-endian machine the value 0x1234 is stored as 0x34 then 0x12 and reads back
        /// as 0x1234.
        /// </summary>
        public ushort RegisterPasswordAddress
        {
            get
            {
                // ToArray builds a new array on each read; ToUInt16 throws ArgumentException
                // unless the array has two bytes from the offset, so the last field at offset 6
                // needs Password to hold at least eight bytes.
                return System.BitConverter.ToUInt16(Password.ToArray(), 0);
            }
            set
            {
                byte[] bytes = System.BitConverter.GetBytes(value);
                Password[0] = bytes[0];
                Password[1] = bytes[1];
                OnPropertyChanged("RegisterPasswordAddress");
            }
        }

        public string RegisterPasswordAddressString
        {
            get
            {
                return RegisterPasswordAddress.ToString();
            }
            set
            {
                // The numeric setter raises only RegisterPasswordAddress, so the string setter
                // calls UpdateRegisterPasswordAddress to refresh the string binding as well; the
                // other string setters follow the same pattern.
                RegisterPasswordAddress = InputValueValidator.ConvertToUint16Valid(value, RegisterPasswordAddress);
                UpdateRegisterPasswordAddress();
            }
        }

        public void UpdateRegisterPasswordAddress()
        {
            OnPropertyChanged("RegisterPasswordAddress");
            OnPropertyChanged("RegisterPasswordAddressString");
        }

        #endregion

        #region пароль парольного регистра

        public string RegisterPasswordDescription { get { return Localization.Password; } }

        public string RegisterPasswordToolTip { get { return Localization.DeviceSiriusRegisterPasswordToolTip; } }

        /// <summary>
        /// Bytes 2-3 of Password, packed and read the same way as the address at bytes 0-1.
        /// </summary>
        public ushort RegisterPassword
        {
            get
            {
                return System.BitConverter.ToUInt16(Password.ToArray(), 2);
            }
            set
            {
                byte[] bytes = System.BitConverter.GetBytes(value);
                Password[2] = bytes[0];
                Password[3] = bytes[1];
                OnPropertyChanged("RegisterPassword");
            }
        }

        public string RegisterPasswordString
        {
            get
            {
                return RegisterPassword.ToString();
            }
            set
            {
                RegisterPassword = InputValueValidator.ConvertToUint16Valid(value, RegisterPassword);
                UpdateRegisterPassword();
            }
        }

        public void UpdateRegisterPassword()
        {
            OnPropertyChanged("RegisterPassword");
            OnPropertyChanged("RegisterPasswordString");
        }

        #endregion 

        #region адрес регистра ТУ

        public string TuStartAddressDescription { get { return Localization.Register1Address; } }

        public string TuStartAddressToolTip { get { return Localization.DeviceSiriusTuStartAddressToolTip; } }

        public ushort TuStartAddress
        {
            get
            {
                return System.BitConverter.ToUInt16(Password.ToArray(), 4);
            }
            set
            {
                // Besides packing into bytes 4-5, the value is mirrored into the inherited
                // StartAdrTu, so both hold the same number when set through this property; writing
                // Password bytes 4-5 by another route leaves StartAdrTu as it was.
                StartAdrTu = value;
                byte[] bytes = System.BitConverter.GetBytes(value);
                Password[4] = bytes[0];
                Password[5] = bytes[1];
                OnPropertyChanged("TuStartAddress");
            }
        }

        public string TuStartAddressString
        {
            get
            {
                return TuStartAddress.ToString();
            }
            set
            {
                TuStartAddress = InputValueValidator.ConvertToUint16Valid(value, TuStartAddress);
                UpdateTuStartAddress();
            }
        }

        public void UpdateTuStartAddress()
        {
            OnPropertyChanged("TuStartAddress");
            OnPropertyChanged("TuStartAddressString");
        }

        #endregion

        #region адрес регистра подтверждения

        public string RegisterConfirmAddressDescription { get { return Localization.ConfirmationRegisterAddress; } }

        public string RegisterConfirmAddressToolTip { get { return Localization.DeviceSiriusRegisterConfirmAddressToolTip; } }

        public ushort RegisterConfirmAddress
        {
            get
            {
                return System.BitConverter.ToUInt16(Password.ToArray(), 6);
            }
            set
            {
                byte[] bytes = System.BitConverter.GetBytes(value);
                Password[6] = bytes[0];
                Password[7] = bytes[1];
                // This setter refreshes both the numeric and string bindings itself by calling
                // UpdateRegisterConfirmAddress, unlike the other three packed setters.
                UpdateRegisterConfirmAddress();
            }
        }

        public string RegisterConfirmAddressString
        {
            get
            {
                return RegisterConfirmAddress.ToString();
            }
            set
            {
                RegisterConfirmAddress = InputValueValidator.ConvertToUint16Valid(value, RegisterConfirmAddress);
                UpdateRegisterConfirmAddress();
            }
        }

        public void UpdateRegisterConfirmAddress()
        {
            OnPropertyChanged("RegisterConfirmAddress");
            OnPropertyChanged("RegisterConfirmAddressString");
        }

        #endregion

        #region порядок регистров Дис/Вкл

        /// <summary>
        /// Display texts for the register order choices; RegisterOrder is used as an index into
        /// this list.
        /// </summary>
        public ObservableCollection<string> ListRegisterOrder { get; set; }

        private byte _registerOrder;
        public byte RegisterOrder
        {
            get { return _registerOrder; }

            set
            {
                _registerOrder = value;
                OnPropertyChanged("RegisterOrder");
                OnPropertyChanged("RegisterOrderToolTip");
            }
        }

        public string RegisterOrderDescription { get { return Localization.RegisterOrder; } }

        /// <summary>
        /// Indexes ListRegisterOrder directly, so with the two entries the constructor adds,
        /// RegisterOrder must be 0 or 1; any other value throws ArgumentOutOfRangeException when
        /// the tooltip is read.
        /// </summary>
        public string RegisterOrderToolTip { get { return ListRegisterOrder[RegisterOrder]; } }

        #endregion 

        #region синхронизация времени

        /// <summary>
        /// вернёт true если данные синхронизации времени(В строке регистров для Modbus SCADA) можно настраивать
        /// </summary>
        public override bool SiriusSynchAddressIsAvailable
        {
            get
            {
                return Encm3V5Features.Device_Sirius_SynchAddress_IsSupportSettings(_viewModel);
            }
        }


        /// <summary>
        /// тект, который будет выводиться перед полем для ввода адреса регистра синхронизации времени
        /// </summary>
        public string SynchAddressDescription
        {
            get
            {
                return Localization.SynchronizeTimeRegisterAddress;
            }
        }

        /// <summary>
        /// текст подсказки к полю для ввода адреса регистра синхронизации времени
        /// </summary>
        public string SynchAddressToolTip
        {
            get
            {
                return Localization.SiriusSettingsCurrTime;
            }
        }

        /// <summary>
        /// Kept in this field rather than in Password, so it is not part of the packed buffer and
        /// CopySpecific copies it separately.
        /// </summary>
        private ushort _synchAddress;
        /// <summary>
        /// адрес регистра синхронизации времени
        /// </summary>
        public ushort SynchAddress
        {
            get
            {
                return _synchAddress;
            }
            set
            {
                _synchAddress = value;
                OnPropertyChanged("SynchAddress");
                OnPropertyChanged("SynchAddressString");
            }
        }

        /// <summary>
        /// адрес регистра синхронизации времени для UI
        /// </summary>
        public string SynchAddressString
        {
            get
            {
                return SynchAddress.ToString();
            }
            set
            {
                SynchAddress = InputValueValidator.ConvertToUInt16Valid(value, SynchAddress);
                OnPropertyChanged("SynchAddress");
                OnPropertyChanged("SynchAddressString");
            }
        }

        #endregion

        #endregion

        public SiriusDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            #region коллекция параметров

            // Two parameters: the polled TS state and a TU entry created by Encm3V5Features;
            // Parameters is assigned before Init runs.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                Encm3V5Features.DeviceCreateParameterTu(viewModel, Localization.Tu, this),
            };

            #endregion

            Init(); // тут вычисляется размер пароля, его ДОЛЖНА вызывать каждая модель!

            #region начальные значения

            // The list is created before RegisterOrder is set, because setting it raises
            // RegisterOrderToolTip, whose getter indexes this list; the default 1 selects the
            // second entry, the Dis 1-3-5 | En 2-4-6 layout.
            ListRegisterOrder = new ObservableCollection<string>();
            ListRegisterOrder.Add(Localization.Dis + " 1-2-3 | " + Localization.En + " 4-5-6");
            ListRegisterOrder.Add(Localization.Dis + " 1-3-5 | " + Localization.En + " 2-4-6");

            RegisterOrder = 1;

            // ставим true по дефолту
#pragma warning disable S2696 // Instance members should not write to "static" fields
            EnableSynch = true;
#pragma warning restore S2696 // Instance members should not write to "static" fields

            #endregion
        }

        /// <summary>
        /// Casts without a check, so passing any other Device type throws InvalidCastException.
        /// Values go through the public setters, so change notifications fire and TuStartAddress
        /// also updates StartAdrTu; RegisterOrder and SynchAddress are copied too because they live
        /// outside Password.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            SiriusDevice specificDevice = (SiriusDevice)device;

            RegisterPasswordAddress = specificDevice.RegisterPasswordAddress;
            RegisterPassword = specificDevice.RegisterPassword;

            TuStartAddress = specificDevice.TuStartAddress;

            RegisterConfirmAddress = specificDevice.RegisterConfirmAddress;

            RegisterOrder = specificDevice.RegisterOrder;

            SynchAddress = specificDevice.SynchAddress;
        }
    }
}
