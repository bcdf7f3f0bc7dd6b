/*
 * Describes a Sirius device polled over Modbus, exposing settings whose visibility depends on
 * feature checks against the view model. Four 16-bit register settings are packed two bytes each
 * into the first eight bytes of the inherited Password buffer through BitConverter. RegisterRpn,
 * RegisterOrder and SynchAddress are kept in private fields instead. Each numeric setting has a
 * string twin for text entry that converts through InputValueValidator and then refreshes both
 * bindings. The constructor builds the TU parameter rows, calls Init, fills the register-order
 * choices and writes defaults. CopySpecific transfers these settings from another Sirius device.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class SiriusDevice: Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Sirius; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.MODBUS; } }
        public override Visibility EnableSynchVisibility
        {
            get
            {
                // The synchronisation option is shown only when the view model reports Sirius
                // synch settings as supported; otherwise it is collapsed.
                if (!Encs3mEXFeatures.Device_Sirius_Synch_IsSupportSettings(_viewModel))
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public override Visibility SiriusSettingsVisibility => Visibility.Visible;
        public override bool IsHasGroups => false;

        public string RegisterPasswordAddressDescription => Properties.Localization.PasswordRegisterAddress;
        public string RegisterPasswordAddressToolTip => Properties.Localization.DeviceSiriusRegisterPasswordAddressToolTip;

        /// <summary>
        /// Stored in Password bytes 0 and 1. Reading at offset 6 further down requires Password to
        /// hold at least eight bytes.
        /// </summary>
        public ushort RegisterPasswordAddress
        {
            get { return BitConverter.ToUInt16(Password.ToArray(), 0); }
            set
            {
                // GetBytes and ToUInt16 use the same machine byte order, so a value written here
                // reads back unchanged.
                byte[] hex = BitConverter.GetBytes(value);
                Password[0] = hex[0];
                Password[1] = hex[1];
                // Only the numeric property is notified. Code that sets it directly must call
                // UpdateRegisterPasswordAddress for the string binding to refresh.
                OnPropertyChanged("RegisterPasswordAddress");
            }
        }

        public string RegisterPasswordAddressString
        {
            get { return RegisterPasswordAddress.ToString(); }
            set
            {
                // The current value is passed in alongside the text. Afterwards both the numeric
                // and the string bindings are refreshed.
                RegisterPasswordAddress = InputValueValidator.ConvertToUint16Valid(value, RegisterPasswordAddress);
                UpdateRegisterPasswordAddress();
            }
        }

        public void UpdateRegisterPasswordAddress()
        {
            OnPropertyChanged("RegisterPasswordAddress");
            OnPropertyChanged("RegisterPasswordAddressString");
        }

        public string RegisterPasswordDescription => Properties.Localization.Password;
        public string RegisterPasswordToolTip => Properties.Localization.DeviceSiriusRegisterPasswordToolTip;

        /// <summary>
        /// Stored in Password bytes 2 and 3, next to the register address. The constructor does not
        /// set it.
        /// </summary>
        public ushort RegisterPassword
        {
            get { return BitConverter.ToUInt16(Password.ToArray(), 2); }
            set
            {
                byte[] hex = BitConverter.GetBytes(value);
                Password[2] = hex[0];
                Password[3] = hex[1];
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

        public string TuStartAddressDescription => Properties.Localization.Register1Address;
        public string TuStartAddressToolTip => Properties.Localization.DeviceSiriusTuStartAddressToolTip;

        /// <summary>
        /// Stored in Password bytes 4 and 5.
        /// </summary>
        public ushort TuStartAddress
        {
            get { return BitConverter.ToUInt16(Password.ToArray(), 4); }
            set
            {
                // Also copied into the inherited StartAdrTu, so the two always change together
                // whenever this setter is used.
                StartAdrTu = value;
                byte[] hex = BitConverter.GetBytes(value);
                Password[4] = hex[0];
                Password[5] = hex[1];
                OnPropertyChanged("TuStartAddress");
            }
        }

        public string TuStartAddressString
        {
            get { return TuStartAddress.ToString(); }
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

        public string RegisterConfirmAddressDescription => Properties.Localization.ConfirmationRegisterAddress;
        public string RegisterConfirmAddressToolTip => Properties.Localization.DeviceSiriusRegisterConfirmAddressToolTip;

        /// <summary>
        /// Stored in Password bytes 6 and 7. Unlike the other three packed values, its setter
        /// refreshes both the numeric and the string bindings itself.
        /// </summary>
        public ushort RegisterConfirmAddress
        {
            get { return BitConverter.ToUInt16(Password.ToArray(), 6); }
            set
            {
                byte[] hex = BitConverter.GetBytes(value);
                Password[6] = hex[0];
                Password[7] = hex[1];
                UpdateRegisterConfirmAddress();
            }
        }

        public string RegisterConfirmAddressString
        {
            get { return RegisterConfirmAddress.ToString(); }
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

        /// <summary>
        /// Uses the same DO2 feature check that decides whether the constructor adds the second TU
        /// row.
        /// </summary>
        public override bool SiriusRegisterRpnIsAvailable => Encs3mEXFeatures.Device_Sirius_DO2_IsSupportSettings(_viewModel);
        public string RegisterRpnDescription => Properties.Localization.DeviceSiriusRegisterRpn;
        public string RegisterRpnToolTip => Properties.Localization.DeviceSiriusRegisterRpnToolTip;

        private ushort _registerRpn;

        /// <summary>
        /// Kept in its own field, not in Password, and every set refreshes both bindings.
        /// </summary>
        public ushort RegisterRpn
        {
            get { return _registerRpn; }
            set
            {
                _registerRpn = value;
                UpdateRegisterRpn();
            }
        }

        public string RegisterRpnString
        {
            get { return RegisterRpn.ToString(); }
            set
            {
                RegisterRpn = InputValueValidator.ConvertToUint16Valid(value, RegisterRpn);
                UpdateRegisterRpn();
            }
        }

        public void UpdateRegisterRpn()
        {
            OnPropertyChanged("RegisterRpn");
            OnPropertyChanged("RegisterRpnString");
        }

        /// <summary>
        /// Holds the two register-order choices; RegisterOrder is an index into this list.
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

        public string RegisterOrderDescription => Properties.Localization.RegisterOrder;

        public string RegisterOrderToolTip
        {
            // Indexes the list directly. RegisterOrder must therefore be 0 or 1, and the list must
            // exist before the tooltip is read.
            get { return ListRegisterOrder[RegisterOrder]; }
        }

        public override bool SiriusSynchAddressIsAvailable => Encs3mEXFeatures.Device_Sirius_SynchAddress_IsSupportSettings(_viewModel);
        public string SynchAddressDescription => Properties.Localization.SynchronizeTimeRegisterAddress;
        public string SynchAddressToolTip => Properties.Localization.SiriusSettingsCurrTime;
        private ushort _synchAddress;

        /// <summary>
        /// Kept in its own field; setting it notifies both the numeric and the string bindings.
        /// </summary>
        public ushort SynchAddress
        {
            get { return _synchAddress; }
            set 
            {
                _synchAddress = value;
                OnPropertyChanged("SynchAddress");
                OnPropertyChanged("SynchAddressString");
            }
        }

        public string SynchAddressString
        {
            get { return SynchAddress.ToString(); }
            set
            {
                SynchAddress = InputValueValidator.ConvertToUInt16Valid(value, SynchAddress);
                OnPropertyChanged("SynchAddress");
                OnPropertyChanged("SynchAddressString");
            }
        }

        public SiriusDevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>();
            Parameters.Add(new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            Parameters.Add(new ParameterAddressTuDouble($"{Properties.Localization.Tu} 01", this, viewModel));
            // A second TU row is added only when DO2 is supported, so the list holds two or three
            // rows.
            if (Encs3mEXFeatures.Device_Sirius_DO2_IsSupportSettings(viewModel))
            {
                Parameters.Add(new ParameterAddressTuDouble($"{Properties.Localization.Tu} 02", this, viewModel));
            }
            // Init runs once all rows are in place.
            Init();

            // The list is filled before RegisterOrder is set, so the tooltip notification that
            // RegisterOrder raises finds a valid entry at index 1.
            ListRegisterOrder = new ObservableCollection<string>();
            ListRegisterOrder.Add($"{Properties.Localization.Dis} 1-2-3 | {Properties.Localization.En} 4-5-6");
            ListRegisterOrder.Add($"{Properties.Localization.Dis} 1-3-5 | {Properties.Localization.En} 2-4-6");
            RegisterOrder = 1;

            EnableSynch = true;

            // These defaults go through the setters. TuStartAddress therefore also sets
            // StartAdrTu, and on a little-endian machine 0x8212 is stored as 0x12 in byte 4 and
            // 0x82 in byte 5.
            RegisterPasswordAddress = 0x0020;
            TuStartAddress = 0x8212;
            RegisterRpn = 0x5cd7;
            RegisterConfirmAddress = 0x5cd5;
            DisableTsOprosa = true;
        }

        /// <summary>
        /// Copies the seven Sirius-specific values through their setters, so Password bytes,
        /// StartAdrTu and notifications are all updated. The cast throws InvalidCastException when
        /// the source is a different device type.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            SiriusDevice dev = (SiriusDevice) device;
            this.RegisterPasswordAddress = dev.RegisterPasswordAddress;
            this.RegisterPassword = dev.RegisterPassword;
            this.TuStartAddress = dev.TuStartAddress;
            this.RegisterRpn = dev.RegisterRpn;
            this.RegisterConfirmAddress = dev.RegisterConfirmAddress;
            this.RegisterOrder = dev.RegisterOrder;
            this.SynchAddress = dev.SynchAddress;
        }
    }
}
