/*
 * Describes a Sirius device polled over MODBUS that reuses its eight-byte Password buffer to hold
 * four 16-bit settings: the password register address, the password, the first TU register address
 * and the confirmation register address. Each setting has a numeric property that packs the value
 * into its two bytes, and a string property for text input that converts through
 * InputValueValidator and then re-announces both forms. A register order index picks its tooltip
 * from a two-item list. Parameters are a poll-state TS and one double TU entry.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class SiriusDevice : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Sirius; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.MODBUS; } }

        public override Visibility SiriusSettingsVisibility { get { return Visibility.Visible; } }

        public override bool IsHasGroups => false;

        public string RegisterPasswordAddressDescription { get { return Localization.PasswordRegisterAddress; } }

        public string RegisterPasswordAddressToolTip { get { return Localization.DeviceSiriusRegisterPasswordAddressToolTip; } }

        /// <summary>
        /// Occupies Password bytes 0 and 1. BitConverter uses the machine byte order for both read
        /// and write, so values round-trip; 502 is stored as F6 01 on a little-endian machine.
        /// Password needs at least eight bytes for all four settings to read without an exception.
        /// </summary>
        public ushort RegisterPasswordAddress
        {
            get { return BitConverter.ToUInt16(Password.ToArray(), 0); }
            set
            {
                var b = BitConverter.GetBytes(value);
                Password[0] = b[0];
                Password[1] = b[1];
                // Raises only the numeric name. The string setter follows up with
                // UpdateRegisterPasswordAddress so the text form is refreshed too.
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
                // The text and the current value both go to the validator, and its result is
                // stored before both property names are re-announced.
                RegisterPasswordAddress = InputValueValidator.ConvertToUint16Valid(value, RegisterPasswordAddress);
                UpdateRegisterPasswordAddress();
            }
        }

        public void UpdateRegisterPasswordAddress()
        {
            OnPropertyChanged("RegisterPasswordAddress");
            OnPropertyChanged("RegisterPasswordAddressString");
        }

        public string RegisterPasswordDescription { get { return Localization.Password; } }

        public string RegisterPasswordToolTip { get { return Localization.DeviceSiriusRegisterPasswordToolTip; } }

        /// <summary>
        /// Occupies Password bytes 2 and 3.
        /// </summary>
        public ushort RegisterPassword
        {
            get { return BitConverter.ToUInt16(Password.ToArray(), 2); }
            set
            {
                var b = BitConverter.GetBytes(value);
                Password[2] = b[0];
                Password[3] = b[1];
                OnPropertyChanged("RegisterPassword");
            }
        }

        public string RegisterPasswordString
        {
            get { return RegisterPassword.ToString(); }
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

        public string TuStartAddressDescription { get { return Localization.Register1Address; } }

        public string TuStartAddressToolTip { get { return Localization.DeviceSiriusTuStartAddressToolTip; } }

        /// <summary>
        /// Occupies Password bytes 4 and 5, and copies each value set here into the base StartAdrTu
        /// as well.
        /// </summary>
        public ushort TuStartAddress
        {
            get { return BitConverter.ToUInt16(Password.ToArray(), 4); }
            set
            {
                StartAdrTu = value;
                var b = BitConverter.GetBytes(value);
                Password[4] = b[0];
                Password[5] = b[1];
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

        public string RegisterConfirmAddressDescription { get { return Localization.ConfirmationRegisterAddress; } }

        public string RegisterConfirmAddressToolTip { get { return Localization.DeviceSiriusRegisterConfirmAddressToolTip; } }

        /// <summary>
        /// Occupies Password bytes 6 and 7. Unlike the other three settings, its setter raises both
        /// the numeric and the string notifications itself.
        /// </summary>
        public ushort RegisterConfirmAddress
        {
            get { return BitConverter.ToUInt16(Password.ToArray(), 6); }
            set
            {
                var b = BitConverter.GetBytes(value);
                Password[6] = b[0];
                Password[7] = b[1];
                UpdateRegisterConfirmAddress();
            }
        }

        public string RegisterConfirmAddressString
        {
            get { return RegisterConfirmAddress.ToString(); }
            set
            {
                // Assigning RegisterConfirmAddress already notifies both names, so this Update
                // call raises them a second time.
                RegisterConfirmAddress = InputValueValidator.ConvertToUint16Valid(value, RegisterConfirmAddress);
                UpdateRegisterConfirmAddress();
            }
        }

        public void UpdateRegisterConfirmAddress()
        {
            OnPropertyChanged("RegisterConfirmAddress");
            OnPropertyChanged("RegisterConfirmAddressString");            
        }


        public ObservableCollection<string> ListRegisterOrder { get; set ; }

        private byte _registerOrder;
        /// <summary>
        /// Indexes ListRegisterOrder, so only 0 and 1 are valid with the two entries built in the
        /// constructor; a larger value makes RegisterOrderToolTip throw when it is read.
        /// </summary>
        public byte RegisterOrder
        {
            get
            {
                return _registerOrder;
            }
            set
            {
                _registerOrder = value;
                OnPropertyChanged("RegisterOrder");
                // The tooltip is derived from RegisterOrder, so it is re-announced along with it.
                OnPropertyChanged("RegisterOrderToolTip");
            }
        }

        public string RegisterOrderDescription { get { return Localization.RegisterOrder; } }

        /// <summary>
        /// For RegisterOrder 1 this returns the second entry, the 1-3-5 | 2-4-6 text.
        /// </summary>
        public string RegisterOrderToolTip { get { return ListRegisterOrder[RegisterOrder]; } }

        public SiriusDevice(EnmuViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddressTuDouble($"{Localization.Tu} 01", this, viewModel)
            };
            Init();

            // The list must exist before RegisterOrder is assigned, because that assignment
            // announces the tooltip that indexes the list.
            ListRegisterOrder = new ObservableCollection<string>();
            ListRegisterOrder.Add(Localization.Dis + " 1-2-3" + " | " + Localization.En + " 4-5-6");
            ListRegisterOrder.Add(Localization.Dis + " 1-3-5" + " | " + Localization.En + " 2-4-6");
            // The default selects index 1, the 1-3-5 | 2-4-6 layout.
            RegisterOrder = 1;
        }
    }

}
