/*
 * Holds the editing state for a logical discrete output that links two Ts-type state parameters
 * with two command targets, an "on" one and an "off" one. Each link is picked in two steps:
 * choosing a device rebuilds the list of that device's matching parameters, and the parameter is
 * then chosen from that list. The output type and table indexes decide which parameters appear in
 * the command lists. Setters raise change notifications for every dependent list, selection and
 * visibility so the bound controls stay in step. CopySpecific copies all settings from another
 * instance, setting each device before its parameter.
 */
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;


namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class LogicDODeviceParameterAddressLogicTuTs : ParameterAddress
    {
        /// <summary>
        /// The order of the entries matters: ListOutType positions 0 and 1 are the values
        /// TuOnOutTypeIndex and TuOffOutTypeIndex take. ListTuTable positions are the values
        /// TuOnTableIndex and TuOffTableIndex take, and ListAddressRtuTable positions are the
        /// values the RTU address indexes take.
        /// </summary>
        public LogicDODeviceParameterAddressLogicTuTs(string name, ParameterTypeEnum parameterType, Device device, Encs3mV2ViewModel viewModel) :
            base(name, parameterType, device, viewModel)
        {
            ListOutType = new ObservableCollection<string>();
            ListOutType.Add(Localization.Tu);
            ListOutType.Add(Localization.WriteToRegister);

            ListTuTable = new ObservableCollection<string>();
            ListTuTable.Add("ON");
            ListTuTable.Add("OFF");

            ListAddressRtuTable = new ObservableCollection<string>();
            ListAddressRtuTable.Add("Address RTU 1");
            ListAddressRtuTable.Add("Address RTU 2");
        }

        public override Visibility LogicalDOTuTsSettingsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        #region Ts state
        /// <summary>
        /// The device is chosen first and narrows the choices for the parameter field below it.
        /// </summary>
        private Device _tsDeviceDevice;
        private ParameterAddress _tsDevice;

        public string TsDeviceDescription
        {
            get { return Localization.TuState; }
        }
        public string TsDeviceToolTip
        {
            get
            {
                return TsDeviceDescription;
            }
        }

        public List<Device> ListTsDeviceDevices
        {
            get
            {
                // The result holds every device that has at least one Ts parameter.
                var rez = _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0).ToList();
                if (rez?.IndexOf(ParentDevice) >= 0) // Remove parent device 
                {
                    // The parent device stays in the list only if it has a Ts parameter other than
                    // this instance. For example, if its only Ts parameter is this one, the count
                    // is 0 and the device is removed; with two Ts parameters the count is 1 and it
                    // stays.
                    if (ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Count(x=> x!=this) == 0) 
                    {
                        rez.Remove(ParentDevice);
                    }
                }
                return rez;
            }
        }
        public Device TsDeviceDevice
        {
            get
            {
                return _tsDeviceDevice;
            }
            set
            {
                // Changing the device refreshes the parameter list and its selection. The selected
                // TsDevice itself is not cleared here, so it keeps its old value until it is set
                // again.
                _tsDeviceDevice = value;
                OnPropertyChanged("ListTsDevice");
                OnPropertyChanged("TsDevice");
            }
        }

        public List<ParameterAddress> ListTsDevice
        {
            get
            {
                // The result is null while no device is chosen. This instance is removed from the
                // list so it cannot be picked as its own state source.
                var rez = TsDeviceDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
                if (rez != null && rez.Count(x => x == this) > 0) //Remove self
                {
                    rez.Remove(this);
                }
                return rez;
            }
        }

        public ParameterAddress TsDevice
        {
            get
            {
                return _tsDevice;
            }
            set
            {
                _tsDevice = value;
                // The same parameter cannot be both the state source and the control signal. The
                // other backing field is cleared directly rather than through its setter, which
                // avoids the two setters clearing each other in turn. Both properties are then
                // re-notified.
                if(TsMustBe == value) { _tsMustBe = null; }
                OnPropertyChanged("TsDevice");
                OnPropertyChanged("TsMustBe");
            }
        }

        public string InvertTsDeviceDescription
        {
            get { return Localization.Invert; }
        }
        public string InvertTsDeviceToolTip
        {
            get
            {
                return InvertTsDeviceDescription;
            }
        }
        /// <summary>
        /// This is a plain auto-property, so a change raises no notification.
        /// </summary>
        public bool InvertTsDevice { get; set; }
        #endregion Ts state

        #region TsMustBe
        private Device _tsMustBeDevice;
        private ParameterAddress _tsMustBe;

        public string TsMustBeDescription
        {
            get { return Localization.ControlSignal; }
        }
        public string TsMustBeToolTip
        {
            get
            {
                return TsMustBeDescription;
            }
        }

        public List<Device> ListTsMustBeDevices
        {
            get
            {
                // This builds the same device list as ListTsDeviceDevices: devices with Ts
                // parameters, with the parent kept only if it has another Ts parameter besides
                // this one.
                var rez = _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0).ToList();
                if (rez?.IndexOf(ParentDevice) >= 0)
                {
                    if (ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Count(x => x != this) == 0)
                    {
                        rez.Remove(ParentDevice);
                    }
                }
                return rez;
            }
        }
        public Device TsMustBeDevice
        {
            get
            {
                return _tsMustBeDevice;
            }
            set
            {
                // This mirrors TsDeviceDevice. It refreshes the control-signal parameter list and
                // selection without clearing TsMustBe.
                _tsMustBeDevice = value;
                OnPropertyChanged("ListTsMustBe");
                OnPropertyChanged("TsMustBe");
            }
        }

        public List<ParameterAddress> ListTsMustBe
        {
            get
            {
                // The result is null without a device, and this instance is excluded.
                var rez = TsMustBeDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
                if (rez != null && rez.Count(x => x == this) > 0) //Remove self
                {
                    rez.Remove(this);
                }
                return rez;
            }
        }

        public ParameterAddress TsMustBe
        {
            get
            {
                return _tsMustBe;
            }
            set
            {
                // This mirrors the TsDevice setter: choosing the parameter already used as the
                // state source clears that source's backing field.
                _tsMustBe = value;
                if (TsDevice == value) { _tsDevice = null; }
                OnPropertyChanged("TsDevice");
                OnPropertyChanged("TsMustBe");
            }
        }

        public string InvertTsMustBeDescription
        {
            get { return Localization.Invert; }
        }
        public string InvertTsMustBeToolTip
        {
            get
            {
                return InvertTsMustBeDescription;
            }
        }
        public bool InvertTsMustBe { get; set; }
        #endregion TsMustBe

        #region Tu table
        public string TuTableDescription
        {
            get { return Localization.TuType; }
        }
        public string TuTableToolTip
        {
            get
            {
                return TuTableDescription;
            }
        }

        public ObservableCollection<string> ListTuTable { get; set; }
        #endregion Tu table

        #region Address RTU table
        public string AddressRtuTableDescription
        {
            get { return Localization.AddressingTable; }
        }
        public string AddressRtuTableToolTip
        {
            get
            {
                return AddressRtuTableDescription;
            }
        }

        public ObservableCollection<string> ListAddressRtuTable { get; set; }
        #endregion Address RTU table

        #region Tu On
        /// <summary>
        /// This auto-property acts as the backing store for UseTuOn.
        /// </summary>
        bool _useTuOn { get; set; }
        public bool UseTuOn
        {
            get
            {
                return _useTuOn;
            }
            set
            {
                _useTuOn = value;
                OnPropertyChanged("UseTuOn");
            }
        }

        #region type
        public string OutTypeDescription
        {
            get { return Localization.CommandType; }
        }
        public string OutTypeToolTip
        {
            get
            {
                return OutTypeDescription;
            }
        }

        public ObservableCollection<string> ListOutType { get; set; }

        byte _tuOnoutTypeIndex { get; set; }
        public byte TuOnOutTypeIndex
        {
            get
            {
                return _tuOnoutTypeIndex;
            }
            set
            {
                // Only 0 and 1 are kept, and any larger value becomes 1, matching the two
                // ListOutType entries. For example, 5 is stored as 1.
                _tuOnoutTypeIndex = value < 2 ? value : (byte)1;
                UpdateTuOnOutTypeIndex();
            }
        }
        /// <summary>
        /// Every property that depends on the output type is re-notified: the table selector
        /// visibility, the device list, the parameter list, the selections and invert availability.
        /// Because it is public, this can also be called to refresh the bindings without changing
        /// the index.
        /// </summary>
        public void UpdateTuOnOutTypeIndex()
        {
            OnPropertyChanged("TuOnOutTypeIndex");
            OnPropertyChanged("TuOnTableVisibility");

            OnPropertyChanged("ListTuOnDevices");
            OnPropertyChanged("TuOnDevice");
            OnPropertyChanged("ListTuOn");
            OnPropertyChanged("TuOn");
            OnPropertyChanged("InvertTuOn_IsAvailable");
        }

        public Visibility TuOnTableVisibility
        {
            get
            {
                // The table selector is shown only for output type 0, because only that branch
                // reads TuOnTableIndex in ListTuOn.
                if (TuOnOutTypeIndex == 0)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
        #endregion type

        #region Selection
        byte _tuOnTableIndex { get; set; }
        public byte TuOnTableIndex
        {
            get
            {
                return _tuOnTableIndex;
            }
            set
            {
                // The value is clamped to 0 or 1. ListTuOn picks each entry of ListTu by this
                // index, so the list and the selection are re-notified.
                _tuOnTableIndex = value < 2 ? value : (byte)1;
                OnPropertyChanged("TuOnTableIndex");

                OnPropertyChanged("ListTuOn");
                OnPropertyChanged("TuOn");
            }
        }
        #endregion Selection

        #region Selection
        byte _tuOnAddressRtuTableIndex { get; set; }
        public byte TuOnAddressRtuTableIndex
        {
            get
            {
                return _tuOnAddressRtuTableIndex;
            }
            set
            {
                // The value is clamped to 0 or 1. No other property in this class reads it, so
                // only the index itself is notified.
                _tuOnAddressRtuTableIndex = value < 2 ? value : (byte)1;
                OnPropertyChanged("TuOnAddressRtuTableIndex");
            }
        }
        #endregion Selection

        #region Address
        private Device _tuOnDevice;

        public string TuOnDescription
        {
            get { return Localization.Address; }
        }
        public string TuOnToolTip
        {
            get
            {
                return TuOnDescription;
            }
        }

        public List<Device> ListTuOnDevices
        {
            get
            {
                // Output type 0 lists devices with Tu parameters, and any other type lists devices
                // with Sp parameters.
                if (TuOnOutTypeIndex == 0)
                    return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count > 0).ToList();
                else
                    return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList().Count > 0).ToList();
            }
        }
        public Device TuOnDevice
        {
            get
            {
                return _tuOnDevice;
            }
            set
            {
                _tuOnDevice = value;
                OnPropertyChanged("ListTuOn");
                OnPropertyChanged("TuOn");
            }
        }


        public List<ParameterAddress> ListTuOn
        {
            get
            {
                // For type 0, each Tu parameter of the device must be a ParameterAddressTuDouble
                // whose ListTu has an entry at TuOnTableIndex, and that entry is what the list
                // shows. For example, with table index 1 and three Tu parameters, the list holds
                // the second ListTu entry of each. For other types the device's Sp parameters are
                // listed as they are, and the result is null when no device is chosen.
                if (TuOnOutTypeIndex == 0)
                    return TuOnDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select(t => ((ParameterAddressTuDouble)t).ListTu[TuOnTableIndex]).Select(p => (ParameterAddress)p).ToList();
                else
                    return TuOnDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
            }
        }

        ParameterAddress _tuOn;
        public ParameterAddress TuOn
        {
            get
            {
                return _tuOn;
            }
            set
            {
                // The value is stored without checking that it appears in ListTuOn.
                _tuOn = value;
                OnPropertyChanged("TuOn");
            }
        }
        #endregion Address

        #region Invert
        public bool InvertTuOn_IsAvailable
        {
            get
            {
                // Inversion is offered only for output type 0, so it is not available when the
                // command writes to a register.
                return TuOnOutTypeIndex < 1;
            }
        }

        public string InvertTuOnDescription
        {
            get { return Localization.Invert; }
        }
        public string InvertTuOnToolTip
        {
            get
            {
                return InvertTuOnDescription;
            }
        }
        /// <summary>
        /// This is a plain auto-property with no notification.
        /// </summary>
        public bool InvertTuOn { get; set; }
        #endregion Invert
        #endregion Tu On

        #region Tu Off
        bool _useTuOff { get; set; }
        public bool UseTuOff
        {
            get
            {
                return _useTuOff;
            }
            set
            {
                _useTuOff = value;
                OnPropertyChanged("UseTuOff");
            }
        }

        #region type
        byte _tuOffoutTypeIndex { get; set; }
        public byte TuOffOutTypeIndex
        {
            get
            {
                return _tuOffoutTypeIndex;
            }
            set
            {
                // This clamps to 0 or 1 in the same way as TuOnOutTypeIndex, then refreshes
                // everything that depends on the off-command type.
                _tuOffoutTypeIndex = value < 2 ? value : (byte)1;
                UpdateTuOffOutTypeIndex();
            }
        }
        /// <summary>
        /// This re-notifies the off-command properties that depend on TuOffOutTypeIndex, mirroring
        /// UpdateTuOnOutTypeIndex.
        /// </summary>
        public void UpdateTuOffOutTypeIndex()
        {
            OnPropertyChanged("TuOffOutTypeIndex");
            OnPropertyChanged("TuOffTableVisibility");

            OnPropertyChanged("ListTuOffDevices");
            OnPropertyChanged("TuOffDevice");
            OnPropertyChanged("ListTuOff");
            OnPropertyChanged("TuOff");
            OnPropertyChanged("InvertTuOff_IsAvailable");
        }

        public Visibility TuOffTableVisibility
        {
            get
            {
                // The table selector is visible only for output type 0.
                if (TuOffOutTypeIndex == 0)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
        #endregion type

        #region Selection
        byte _tuOffTableIndex { get; set; }
        public byte TuOffTableIndex
        {
            get
            {
                return _tuOffTableIndex;
            }
            set
            {
                // The value is clamped to 0 or 1. It picks the ListTu entry used by ListTuOff, so
                // the list and the selection are refreshed.
                _tuOffTableIndex = value < 2 ? value : (byte)1;
                OnPropertyChanged("TuOffTableIndex");

                OnPropertyChanged("ListTuOff");
                OnPropertyChanged("TuOff");               
            }
        }
        #endregion Selection

        #region Selection
        byte _tuOffAddressRtuTableIndex { get; set; }
        public byte TuOffAddressRtuTableIndex
        {
            get
            {
                return _tuOffAddressRtuTableIndex;
            }
            set
            {
                // The value is clamped to 0 or 1, and only this property is notified.
                _tuOffAddressRtuTableIndex = value < 2 ? value : (byte)1;
                OnPropertyChanged("TuOffAddressRtuTableIndex");
            }
        }
        #endregion Selection

        #region Address
        private Device _tuOffDevice;

        public string TuOffDescription
        {
            get { return Localization.Address; }
        }
        public string TuOffToolTip
        {
            get
            {
                return TuOffDescription;
            }
        }

        public List<Device> ListTuOffDevices
        {
            get
            {
                // Devices are filtered by Tu parameters for type 0 and by Sp parameters otherwise.
                if (TuOffOutTypeIndex == 0)
                    return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count > 0).ToList();
                else
                    return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList().Count > 0).ToList();
            }
        }
        public Device TuOffDevice
        {
            get
            {
                return _tuOffDevice;
            }
            set
            {
                // Changing the device refreshes ListTuOff and TuOff but keeps the current TuOff
                // value.
                _tuOffDevice = value;
                OnPropertyChanged("ListTuOff");
                OnPropertyChanged("TuOff");
            }
        }

        public List<ParameterAddress> ListTuOff
        {
            get
            {
                // This follows the same rules as ListTuOn: type 0 needs ParameterAddressTuDouble
                // items with a ListTu entry at TuOffTableIndex. Otherwise Sp parameters are
                // returned, and the result is null without a device.
                if (TuOffOutTypeIndex == 0)
                    return TuOffDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select(t => ((ParameterAddressTuDouble)t).ListTu[TuOffTableIndex]).Select(p => (ParameterAddress)p).ToList();
                else
                    return TuOffDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
            }
        }

        ParameterAddress _tuOff;
        public ParameterAddress TuOff
        {
            get
            {
                return _tuOff;
            }
            set
            {
                _tuOff = value;
                OnPropertyChanged("TuOff");
            }
        }
        #endregion Address

        #region Invert
        public bool InvertTuOff_IsAvailable
        {
            get
            {
                // Inversion is only available for output type 0.
                return TuOffOutTypeIndex < 1;
            }
        }

        public string InvertTuOffDescription
        {
            get { return Localization.Invert; }
        }
        public string InvertTuOffToolTip
        {
            get
            {
                return InvertTuOffDescription;
            }
        }
        public bool InvertTuOff { get; set; }
        #endregion Invert
        #endregion Tu Off

        /// <summary>
        /// The argument must be a LogicDODeviceParameterAddressLogicTuTs; any other type makes the
        /// cast give null and the first read fails. Devices are set before parameters, and output
        /// types and table indexes before TuOn and TuOff, so each list is rebuilt before its
        /// selection is applied. TsMustBe is assigned after TsDevice, so if both match, the
        /// TsMustBe setter clears TsDevice.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            var logicDev = parameter as LogicDODeviceParameterAddressLogicTuTs;
            TsDeviceDevice = logicDev.TsDeviceDevice;
            TsDevice = logicDev.TsDevice;
            InvertTsDevice = logicDev.InvertTsDevice;

            TsMustBeDevice = logicDev.TsMustBeDevice;
            InvertTsMustBe = logicDev.InvertTsMustBe;
            TsMustBe = logicDev.TsMustBe;

            UseTuOn = logicDev.UseTuOn;
            TuOnOutTypeIndex = logicDev.TuOnOutTypeIndex;
            TuOnTableIndex = logicDev.TuOnTableIndex;
            TuOnAddressRtuTableIndex = logicDev.TuOnAddressRtuTableIndex;

            TuOnDevice = logicDev.TuOnDevice;            
            TuOn = logicDev.TuOn;
            InvertTuOn = logicDev.InvertTuOn;

            UseTuOff = logicDev.UseTuOff;
            TuOffOutTypeIndex = logicDev.TuOffOutTypeIndex;
            TuOffTableIndex = logicDev.TuOffTableIndex;
            TuOffAddressRtuTableIndex = logicDev.TuOffAddressRtuTableIndex;

            TuOffDevice = logicDev.TuOffDevice;            
            TuOff = logicDev.TuOff;
            InvertTuOff = logicDev.InvertTuOff;
        }
    }
}
