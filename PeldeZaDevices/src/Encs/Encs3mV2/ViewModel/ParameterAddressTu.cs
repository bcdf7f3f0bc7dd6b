/*
 * Defines TU (control) parameters. ParameterAddressTuDouble owns two ParameterAddressTu children,
 * ON at index 0 and OFF at index 1, each holding a reference back to it. A child takes IedEven,
 * DeviceName and its type index from the parent and builds its address name from the parent's
 * address and its own ON/OFF position. A TU with no parent uses its own values. The TU address is
 * either set freely, when the device allows it, or derived from the parameter's position among the
 * device's TU parameters. Each TU also carries a pulse time limited to 0..7 and an inversion flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class ParameterAddressTuDouble : ParameterAddress
    {
        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Tu;
        public virtual ParameterTuType TuType => ParameterTuType.Double;
        public override bool ParameterVis => true;
        public override Visibility TuSettingsVisibility => Visibility.Visible;
        public override bool IsTu => true;
        /// <summary>
        /// The double TU's address is its position among the device's TU parameters plus one, so
        /// position 2 gives 3.
        /// </summary>
        public override ushort Address => (ushort)(ParameterTypeIndex + 1);

        public List<ParameterAddressTu> ListTu { get; set; }
        public ParameterAddressTuDouble(string name, Device device, Encs3mV2ViewModel viewModel) : base(name, ParameterTypeEnum.Tu, device, viewModel)
        {
            // The order matters: children use IndexOf to choose the ON/OFF label, and only index 0
            // shows the device name.
            ListTu = new List<ParameterAddressTu>()
            {
                new ParameterAddressTu(name, "ON", this, device, viewModel),
                new ParameterAddressTu(name, "OFF", this, device, viewModel)
            };
        }

        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
            if (parameter is ParameterAddressTuDouble)
            {
                ParameterAddressTuDouble parameterTu = (ParameterAddressTuDouble)parameter;
                Address = parameterTu.Address;
                // Children are copied pairwise, up to the shorter of the two lists.
                for (int i = 0; i < ListTu.Count; i++)
                {
                    if (i < parameterTu.ListTu.Count)
                    {
                        ListTu[i].Copy(parameterTu.ListTu[i]);
                    }
                }
            }
        }
    }
    public class ParameterAddressTu : ParameterAddress
    {
        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Tu;
        public virtual ParameterTuType TuType => ParameterTuType.Single;
        /// <summary>
        /// Null for a TU that has no double parent. In that case every override below falls back to
        /// the base behavior.
        /// </summary>
        ParameterAddressTuDouble _parentParameter { get; set; }
        public string Description { get; set; }
        public override bool ParameterVis => false;

        public override bool IsTu => true;

        public virtual bool CanSetTuAddress => ParentDevice.CanSetTuAddress ? true : false;

        /// <summary>
        /// Gives 0 for the ON child, 1 for the OFF child, and 0 when there is no parent.
        /// </summary>
        public virtual int TuIndex
        {
            get
            {
                if (_parentParameter != null)
                {
                    return _parentParameter.ListTu.IndexOf(this);
                }
                return 0;
            }
        }

        public override bool IedEven
        {
            get
            {
                if (_parentParameter != null)
                {
                    return _parentParameter.IedEven;
                }
                return base.IedEven;
            }
        }

        public override string DeviceName
        {
            get
            {
                if (_parentParameter != null)
                {
                    // Only the ON child shows the device name, so each pair appears under one
                    // name.
                    if(_parentParameter.ListTu.IndexOf(this) != 0)
                    {
                        return string.Empty;
                    }
                    return _parentParameter.DeviceName;
                }
                return base.DeviceName;
            }
        }

        public override int ParameterTypeIndex
        {
            get
            {
                // A child returns its parent's position among the device's TU parameters, so both
                // children of a pair share the same index.
                List<ParameterAddress> listTu = ParentDevice.Parameters.Where(p => p.ParameterType == ParameterType).ToList();
                return listTu.IndexOf(_parentParameter != null ? _parentParameter : this);
            }
        }

        public string AddressToolTip => ParentDevice.Type == TypePollingDeviceEnum.Iec103Ied ? $"{Localization.Example}: 257->FUN 0x01, INF 0x01" : null;

        public override ushort Address
        {
            get
            {
                // When the device cannot set TU addresses, the address is the type index. Children
                // of a parent at position 2 therefore report 2, while the parent itself reports 3.
                return (ushort)(CanSetTuAddress ? _address : ParameterTypeIndex);
            }
            set
            {
                if (CanSetTuAddress)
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
                // Subtracts the device's TU start address, clamping at 0. With StartAdrTu 1, input
                // "5" is stored as 4 and input "0" as 0.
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
                    if (modbusDevice.TuType == 1)
                    {
                        string tu = string.Format("{0} {1}, {2} {3} ", modbusDevice.TuInverse == 0 ? "OFF" : "ON", Address.ToString().PadLeft(2, '0'), ((ModbusDevice)ParentDevice).TuInverse == 0 ? "ON" : "OFF", (Address + 1).ToString().PadLeft(2, '0'));
                        return string.Format("{0} {1}", Name, tu);
                    }
                }
                else if (ParentDevice.Type == TypePollingDeviceEnum.Iec103Ied)
                {
                    // For IEC 103 the low byte is FUN and the high byte is INF. Address 513
                    // (0x0201) gives "FUN 001 (0x01), INF 002 (0x02)".
                    byte fun = (byte)(Address & 0xFF);
                    string funStr = fun.ToString().PadLeft(3, '0');
                    string funHexStr = string.Format("0x{0}", Convert.ToString(fun, 16).PadLeft(2, '0').ToUpper());
                    byte inf = (byte)((Address >> 8) & 0xFF);
                    string infStr = inf.ToString().PadLeft(3, '0');
                    string infHexStr = string.Format("0x{0}", Convert.ToString(inf, 16).PadLeft(2, '0').ToUpper());
                    string funInfStr = string.Format("{0} {1} ({2}), {3} {4} ({5})", "FUN", funStr, funHexStr, "INF", infStr, infHexStr);
                    return string.Format("{0} {1}", Name, funInfStr);
                }
                // A TU with no parent and no custom name gets "Name address", with the hex form
                // added for ModbusIed. A custom name is returned as it is at the end.
                if (_parentParameter == null)
                {
                    if (string.IsNullOrEmpty(_addressName))
                    {
                        if (ParentDevice.Type == TypePollingDeviceEnum.ModbusIed)
                        {
                            return string.Format("{0} {1} ({2})", Name, AddressString, AddressHexString);
                        }
                        else
                        {
                            return string.Format("{0} {1}", Name, AddressString);
                        }
                    }
                }
                else
                {
                    if (ParentDevice.Type == TypePollingDeviceEnum.ModbusIed)
                    {
                        // A child always gets a composed name, such as "Name 3 ON - 7" from the
                        // parent address, its ON/OFF role and its own address.
                        return string.Format("{0} {1} {2} - {3} ({4})", Name, _parentParameter.AddressString, _parentParameter.ListTu.IndexOf(this) == 0 ? "ON" : "OFF", AddressString, AddressHexString);
                    }
                    else
                    {
                        return string.Format("{0} {1} {2} - {3}", Name, _parentParameter.AddressString, _parentParameter.ListTu.IndexOf(this) == 0 ? "ON" : "OFF", AddressString);
                    }
                }
                return _addressName;
            }
        }

        protected override ushort StartAddress => ParentDevice.StartAdrTu;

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

        public override void SetAddressWithoutCheck(ushort address)
        {
            // Wraps at 2048, so 2050 becomes 2, and writes only the entry for the current address
            // table.
            address = (ushort)(address >= (1 << 11) ? address % (1 << 11) : address);
            AddressesRtu[_viewModel.ChannelsAdressing.CurrentAddressTable] = address;
            UpdateRtuAddress();
        }

        public override void UpdateMonitorPollingChannel()
        {
            base.UpdateMonitorPollingChannel();
            OnPropertyChanged("MonitoringTuEnable");
            OnPropertyChanged("MonitoringTuVisibility");
        }

        public override bool MonitoringTuEnable => MonitoringAddresEnable;
        public override Visibility MonitoringTuVisibility => MonitoringTuEnable ? Visibility.Visible : Visibility.Collapsed;

        public string TimeDescription => ParentDevice.Type != TypePollingDeviceEnum.Mas104Ca ? Localization.TimeAllowedWithUnitSec : Localization.Time;
        public bool TimeAvailable => ParentDevice.Type != TypePollingDeviceEnum.Mas104Ca;
        public byte Time { get; set; }
        public string TimeString
        {
            get
            {
                return Time.ToString();
            }
            set
            {
                Time = InputValueValidator.ConvertToByteValid(value, Time);
                // Pulse time is clamped to 0..7, so input "9" is stored as 7. The constructor's
                // default is 2.
                Time = Time <= 7 ? Time : (byte)7;
                OnPropertyChanged("Time");
            }
        }

        /// <summary>
        /// The time command choice is offered only for IEC 101 devices.
        /// </summary>
        public bool TimeCommandAvailable => ParentDevice.Type == TypePollingDeviceEnum.Iec101Ied;
        public List<string> TimeCommandList { get; set; }

        public string InverseDescription => Localization.Inversion;
        public bool Inverse { get; set; }

        public ParameterAddressTu(string name, string description, ParameterAddressTuDouble parameter, Device device, Encs3mV2ViewModel viewModel) : base(name, ParameterTypeEnum.Tu, device, viewModel)
        {
            Description = description;
            _parentParameter = parameter;

            TimeCommandList = new List<string>()
            {
                Localization.PersistentPulse,
                Localization.ShortDurationPulse,
                Localization.Undefined,
                Localization.LongDurationPulse
            };
            Time = 2;
        }

        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
            // The cast requires the source to be a single TU. Address goes through the override,
            // so it honors CanSetTuAddress.
            ParameterAddressTu par = (ParameterAddressTu)parameter;
            Address = par.Address;
            Time = par.Time;
            Inverse = par.Inverse;
        }
    }
}
