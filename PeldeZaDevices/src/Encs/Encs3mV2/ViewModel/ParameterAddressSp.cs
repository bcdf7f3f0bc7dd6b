/*
 * Models a set-point (SP) parameter whose label, address storage and visibility depend on the
 * parent device. When the device can set SP addresses, the address is kept in a local field;
 * otherwise the base class stores it. For Modbus devices the name becomes the localized register
 * label, and with TuType 1 the address name shows an OFF/ON register pair at Address and
 * Address+1. SetAddressWithoutCheck writes the RTU address into the current address table after
 * limiting it.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class ParameterAddressSp : ParameterAddress
    {
        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Sp;
        /// <summary>
        /// Shown only when the viewmodel passes the SP settings feature check.
        /// </summary>
        public override Visibility SpSettingsVisibility => Encs3mV2Features.ParameterSpSettingsAvailable(_viewModel) ? Visibility.Visible : Visibility.Collapsed;
        public string Description { get; set; }

        public override bool ParameterVis => Encs3mV2Features.ParameterSpSettingsAvailable(_viewModel);

        public override bool IsSp => true;

        public bool CanSetSpAddress => ParentDevice.CanSetSpAddress ? true : false;

        public override string Name
        {
            // Both Modbus device types show the localized register label in place of the stored
            // name.
            get => ParentDevice.Type == TypePollingDeviceEnum.ModbusIed || ParentDevice.Type == TypePollingDeviceEnum.ModbusNew ? Localization.Register : base.Name;
            set => base.Name = value;
        }

        public override ushort Address
        {
            // The address is read from where the setter put it: the local field when the device
            // can set SP addresses, otherwise the base property.
            get => CanSetSpAddress ? _address : base.Address;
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
            get => base.AddressString;
            set
            {
                Address = InputValueValidator.ConvertToUint16Valid(value, Address);
                // StartAddress is 0 for SP, so this leaves the parsed value unchanged: input "12"
                // stays 12.
                Address = Address < StartAddress ? (ushort)0 : (ushort)(Address - StartAddress);
                UpdateAddress();
                UpdateAddressName();
            }
        }
        public override bool AddressNameIsReadOnly => false;
        public override string AddressName
        {
            get
            {
                if (ParentDevice.Type == TypePollingDeviceEnum.ModbusIed)
                { 
                    ModbusDevice modbusDevice = (ModbusDevice)ParentDevice;
                    // With TuType 1 and Address 5, TuInverse 0 gives "Name OFF 05, ON 06 " and any
                    // other TuInverse gives "Name ON 05, OFF 06 ". The trailing space is part of
                    // the format.
                    if (modbusDevice.TuType == 1)
                    {
                        string tu = string.Format("{0} {1}, {2} {3} ", modbusDevice.TuInverse == 0 ? "OFF" : "ON", Address.ToString().PadLeft(2, '0'), ((ModbusDevice)ParentDevice).TuInverse == 0 ? "ON" : "OFF", (Address + 1).ToString().PadLeft(2, '0'));
                        return string.Format("{0} {1}", Name, tu);
                    }
                }
                if (ParentDevice.Type == TypePollingDeviceEnum.ModbusNew)
                {
                    ModbusNewDevice modbusDevice = (ModbusNewDevice)ParentDevice;
                    if (modbusDevice.TuType == 1)
                    {
                        string tu = string.Format("{0} {1}, {2} {3} ", modbusDevice.TuInverse == 0 ? "OFF" : "ON", Address.ToString().PadLeft(2, '0'), modbusDevice.TuInverse == 0 ? "ON" : "OFF", (Address + 1).ToString().PadLeft(2, '0'));
                        return string.Format("{0} {1}", Name, tu);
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
                return string.Format("{0}", AddressRtu);
            }
            set
            {
                AddressRtu = InputValueValidator.ConvertToUint16Valid(value, AddressRtu);
                UpdateRtuAddress();
            }
        }

        public string SetPointValueDescription => ParentDevice.Type == TypePollingDeviceEnum.ModbusIed ||
            ParentDevice.Type == TypePollingDeviceEnum.ModbusNew ? Localization.Register : Localization.SetPoint;
        public string SetPointValueToolTip => SetPointValueDescription;
        /// <summary>
        /// Parsed from text by SetPointValueString, which keeps the previous value when the input
        /// does not convert.
        /// </summary>
        public uint SetPointValue { get; set; }
        public string SetPointValueString
        {
            get
            {
                return string.Format("{0}", SetPointValue);
            }
            set
            {
                SetPointValue = InputValueValidator.ConvertToUint32Valid(value, SetPointValue);
            }
        }

        public override void SetAddressWithoutCheck(ushort address)
        {
            // Because address is a ushort, this branch catches only 65535, which is kept as it is.
            if (address >= (1 << 16) - 1)
            {
                address = (1 << 16) - 1;
            }
            else
            {
                // Any other value is reduced modulo 256, so 300 becomes 44 and 200 stays 200.
                address = (ushort)(address >= (1 << 8) ? address % (1 << 8) : address);
            }
            // Only the entry for the currently selected address table is written.
            AddressesRtu[_viewModel.ChannelsAdressing.CurrentAddressTable] = address;
            UpdateRtuAddress();
        }

        /// <summary>
        /// The SP monitoring properties are derived from base state, so their bindings are
        /// refreshed after the base update.
        /// </summary>
        public override void UpdateMonitorPollingChannel()
        {
            base.UpdateMonitorPollingChannel();
            OnPropertyChanged("MonitoringSpEnable");
            OnPropertyChanged("MonitoringSpVisibility");
        }

        public override bool MonitoringSpEnable => MonitoringAddresEnable;
        public override Visibility MonitoringSpVisibility => MonitoringSpEnable ? Visibility.Visible : Visibility.Collapsed;

        public ParameterAddressSp(string name, Device device, Encs3mV2ViewModel encs3mViewModel) : base(name, ParameterTypeEnum.Sp, device, encs3mViewModel)
        {
        }

        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
            // The cast requires the source to be an SP parameter. Address goes through the
            // override, so it lands in the same storage that the getter reads.
            ParameterAddressSp parameterSp = (ParameterAddressSp)parameter;
            Address = parameterSp.Address;
            SetPointValue = parameterSp.SetPointValue;
        }
    }
}
