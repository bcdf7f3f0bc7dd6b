/*
 * View-model for one set-point (Sp) parameter channel of a device. Where its address is kept
 * depends on ParentDevice.CanSetSpAddress: either a field of its own or the inherited address. For
 * Modbus IED and ModbusNew devices, labels switch to register wording, and when TuType is 1 the
 * address name gains an ON/OFF bit pair. Setting the RTU address clamps it into range before it is
 * written to the current address table, and visibility flags follow the feature check and the
 * monitoring state.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class ParameterAddressSp : ParameterAddress
    {
        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Sp;

        /// <summary>
        /// Collapsed whenever Encs3mEXFeatures reports that Sp settings are unavailable for the
        /// owning view model.
        /// </summary>
        public override Visibility SpSettingsVisibility => 
            !Encs3mEXFeatures.ParameterSpSettingsAvailable(_viewModel) ? Visibility.Collapsed : Visibility.Visible;

        public string Description { get; set; }

        public override bool ParameterVis =>
            Encs3mEXFeatures.ParameterSpSettingsAvailable(_viewModel);
        public override bool IsSp => 
            true;

        /// <summary>
        /// Chooses which storage the Address property reads and writes, so its value can change
        /// which address the user sees.
        /// </summary>
        public bool CanSetSpAddress =>
            ParentDevice.CanSetSpAddress ? true : false;

        /// <summary>
        /// For Modbus device types the getter always returns the register label, while the setter
        /// still writes base.Name.
        /// </summary>
        public override string Name
        {
            get
            {
                if (ParentDevice.Type == TypePollingDeviceEnum.ModbusIed ||
                    ParentDevice.Type == TypePollingDeviceEnum.ModbusNew)
                    return Localization.Register;
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }
        /// <summary>
        /// Reads and writes go to _address only while CanSetSpAddress is true, and otherwise to the
        /// inherited address; every set also calls UpdateAddress.
        /// </summary>
        public override ushort Address
        {
            get
            {
                if (!CanSetSpAddress)
                {
                    return base.Address;
                }
                return _address;
            }
            set
            {
                if (CanSetSpAddress)
                {
                    _address = value;
                }
                else
                {
                    base.Address = value;
                }
                UpdateAddress();
            }
        }
        public override string AddressString
        {
            get
            {
                return base.AddressString;
            }
            set
            {
                // Text that does not convert is handed to the validator together with the current
                // Address.
                Address = InputValueValidator.ConvertToUint16Valid(value, Address);
                // Makes the address relative to StartAddress, clamping at 0; because StartAddress
                // is 0 here, the value stays the same.
                Address = (ushort)(Address < StartAddress ? 0 : Address - StartAddress);
                UpdateAddress();
                UpdateAddressName();
            }
        }
        public override bool AddressNameIsReadOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// For Modbus types with TuType 1, two adjacent addresses are shown; with Address 5 and
        /// TuInverse 0 the result is "Name OFF 05, ON 06 ", and a nonzero TuInverse swaps ON and
        /// OFF.
        /// </summary>
        public override string AddressName
        {
            get
            {
                if (ParentDevice.Type == TypePollingDeviceEnum.ModbusIed)
                {
                    // Depends on the Type check above: a ModbusIed parent is cast to ModbusDevice.
                    var device = (ModbusDevice)ParentDevice;
                    if (device.TuType == 1)
                    {
                        var bit = string.Format("{0} {1}, {2} {3} ",
                            device.TuInverse == 0 ? "OFF" : "ON",
                            Address.ToString().PadLeft(2, '0'),
                            device.TuInverse == 0 ? "ON" : "OFF",
                            (Address + 1).ToString().PadLeft(2, '0'));
                        return string.Format("{0} {1}", Name, bit);
                    }
                }
                if (ParentDevice.Type == TypePollingDeviceEnum.ModbusNew)
                {
                    // A ModbusNew parent is cast to ModbusNewDevice; the formatting that follows
                    // is the same as in the ModbusIed branch.
                    var device = (ModbusNewDevice)ParentDevice;
                    if (device.TuType == 1)
                    {
                        var bit = string.Format("{0} {1}, {2} {3} ",
                            device.TuInverse == 0 ? "OFF" : "ON",
                            Address.ToString().PadLeft(2, '0'),
                            device.TuInverse == 0 ? "ON" : "OFF",
                            (Address + 1).ToString().PadLeft(2, '0'));
                        return string.Format("{0} {1}", Name, bit);
                    }
                }
                return base.AddressName;
            }
        }
        protected override ushort StartAddress => 0;
        public override string AddressRtuString
        {
            get
            {
                return AddressRtu.ToString();
            }
            set
            {
                AddressRtu = InputValueValidator.ConvertToUint16Valid(value, AddressRtu);
                UpdateRtuAddress();
            }
        }

        /// <summary>
        /// Shown as the label and also reused as the tooltip.
        /// </summary>
        public string SetPointValueDescription =>
            ParentDevice.Type == TypePollingDeviceEnum.ModbusIed ||
            ParentDevice.Type == TypePollingDeviceEnum.ModbusNew ?
            Localization.Register :
            Localization.SetPoint;
        public string SetPointValueToolTip => SetPointValueDescription;
        public uint SetPointValue { get; set; }
        public string SetPointValueString
        {
            get { return SetPointValue.ToString(); }
            set
            { SetPointValue = InputValueValidator.ConvertToUint32Valid(value, SetPointValue); }
        }

        /// <summary>
        /// Writes the RTU address table at the current table index, not Address. A value of 0xFFFF
        /// stays as it is, and any other value of 256 or more is reduced modulo 256, so 300 becomes
        /// 44.
        /// </summary>
        public override void SetAddressWithoutCheck(ushort address)
        {
            if (address >= 0xFFFF)
            {
                address = 0xFFFF;
            }
            else
            {
                address = (ushort)((address >= 0x100) ? (address % 256) : address);
            }
            AddressesRtu[_viewModel.ChannelsAdressing.CurrentAddressTable] = address;
            UpdateRtuAddress();
        }

        /// <summary>
        /// The two Sp monitoring properties are computed from MonitoringAddresEnable, so bindings
        /// are notified after the base refresh.
        /// </summary>
        public override void UpdateMonitorPollingChannel()
        {
            base.UpdateMonitorPollingChannel();
            OnPropertyChanged("MonitoringSpEnable");
            OnPropertyChanged("MonitoringSpVisibility");
        }

        public override bool MonitoringSpEnable => MonitoringAddresEnable;

        public override Visibility MonitoringSpVisibility => 
            !MonitoringSpEnable ? Visibility.Collapsed : Visibility.Visible;

        public ParameterAddressSp(string name, Device device, Encs3mEXViewModel encs3mViewModel)
            : base(name, ParameterTypeEnum.Sp, device, encs3mViewModel)
        {
        }

        /// <summary>
        /// The source must be a ParameterAddressSp, or the cast throws. Address is copied through
        /// its setter, so it lands in the storage chosen by this instance's CanSetSpAddress.
        /// </summary>
        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
            ParameterAddressSp parameter2 = (ParameterAddressSp)parameter;
            Address = parameter2.Address;
            SetPointValue = parameter2.SetPointValue;
        }
    }
}
