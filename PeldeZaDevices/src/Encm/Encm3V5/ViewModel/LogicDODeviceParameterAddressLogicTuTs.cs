/*
 * Backs an editor for a logic discrete-output parameter that pairs two Ts selections with optional
 * Tu ON and Tu OFF outputs. Each selection works as a cascade: a device list filtered by parameter
 * type, then a chosen device, then a parameter list drawn from that device, then a chosen
 * parameter. Setting a device raises change notices so that bound controls re-read the dependent
 * list and selection. The two Ts selections exclude each other. For each output, the out-type
 * index decides whether its lists hold Tu table entries or Sp parameters. CopySpecific copies the
 * selections, indexes and flags from another instance through the same setters.
 */
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class LogicDODeviceParameterAddressLogicTuTs : ParameterAddressTs
    {
        /// <summary>
        /// Overridden to Visible so the base class shows the logic Tu/Ts settings for this
        /// parameter kind.
        /// </summary>
        public override Visibility LogicalDOTuTsSettingsVisibility => Visibility.Visible;

        #region TsDevice

        public string TsDeviceDescription { get => Localization.TuState; }
        public string TsDeviceToolTip { get => TsDeviceDescription; }

        public List<Device> ListTsDeviceDevices
        {
            get
            {
                // Keeps only devices that own at least one Ts parameter. ToList builds a new list,
                // so the removal below leaves the view model's device collection unchanged.
                List<Device> list = _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0).ToList();
                var index = list?.IndexOf(ParentDevice);
                // IndexOf returns an int? here. A parent that is missing from the list gives -1,
                // the comparison is false, and the list is returned as built.
                if (index >= 0)
                {
                    // Drops the parent device when its only Ts parameter is this one, since that
                    // device would offer nothing to pick. Example: a parent whose Ts parameters
                    // are {this} counts 0 and is removed; with {this, other} it counts 1 and
                    // stays.
                    if (ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Count(x => x != this) == 0)
                    {
                        list.Remove(ParentDevice);
                    }
                }
                return list;
            }
        }
        Device _tsDeviceDevice;
        public Device TsDeviceDevice
        {
            get => _tsDeviceDevice;
            set
            {
                // Only notifies. The previously chosen TsDevice is kept, and ListTsDevice rebuilds
                // the parameter list from the new device when it is read.
                _tsDeviceDevice = value;
                OnPropertyChanged("ListTsDevice");
                OnPropertyChanged("TsDevice");
            }
        }

        public List<ParameterAddress> ListTsDevice
        {
            get
            {
                var td = TsDeviceDevice;
                // Yields null when no device is chosen, and null is then returned as the list.
                var plst = td?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();



                if (plst != null)
                {
                    // Removes this parameter so that it cannot select itself as its own input.
                    // plst is a fresh list, so the device's Parameters stay unchanged.
                    if (plst.Count(x => x == this) > 0)
                    {
                        plst.Remove(this);
                    }
                }

                return plst;
            }
        }

        ParameterAddress _tsDevice;
        public ParameterAddress TsDevice
        {
            get => _tsDevice;
            set
            {
                _tsDevice = value;
                // Keeps TsDevice and TsMustBe distinct. Choosing the parameter that TsMustBe
                // already holds clears _tsMustBe directly instead of going through its setter, and
                // both names are raised so both selectors refresh. null equals null, so setting
                // null while TsMustBe is null changes nothing.
                if (TsMustBe == value)
                {
                    _tsMustBe = null;
                }
                OnPropertyChanged("TsDevice");
                OnPropertyChanged("TsMustBe");
            }
        }

        public string InvertTsDeviceDescription { get => Localization.Invert; }

        public string InvertTsDeviceToolTip { get => InvertTsDeviceDescription; }

        public bool InvertTsDevice { get; set; }
        #endregion

        #region TsMustBe

        public string TsMustBeDescription { get => Localization.ControlSignal; }
        public string TsMustBeToolTip { get => TsMustBeDescription; }

        public List<Device> ListTsMustBeDevices
        {
            get
            {
                // Same filtering as ListTsDeviceDevices: devices with a Ts parameter, minus the
                // parent when this is its only Ts parameter.
                List<Device> list = _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0).ToList();
                var index = list?.IndexOf(ParentDevice);
                if (index >= 0)
                {
                    if (ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Count(x => x != this) == 0)
                    {
                        list.Remove(ParentDevice);
                    }
                }
                return list;
            }
        }
        Device _tsMustBeDevice;
        public Device TsMustBeDevice
        {
            get => _tsMustBeDevice;
            set
            {
                _tsMustBeDevice = value;
                OnPropertyChanged("ListTsMustBe");
                OnPropertyChanged("TsMustBe");
            }
        }

        public List<ParameterAddress> ListTsMustBe
        {
            get
            {
                var td = TsMustBeDevice;
                // Same as ListTsDevice, but drawn from the device chosen in TsMustBeDevice, with
                // this removed.
                var plst = td?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();



                if (plst != null)
                {
                    if (plst.Count(x => x == this) > 0)
                    {
                        plst.Remove(this);
                    }
                }

                return plst;
            }
        }

        ParameterAddress _tsMustBe;
        public ParameterAddress TsMustBe
        {
            get => _tsMustBe;
            set
            {
                _tsMustBe = value;
                // Mirror of the TsDevice rule: a TsDevice equal to the new value is cleared
                // through its backing field.
                if (TsDevice == value)
                {
                    _tsDevice = null;
                }
                OnPropertyChanged("TsDevice");
                OnPropertyChanged("TsMustBe");
            }
        }

        public string InvertTsMustBeDescription { get => Localization.Invert; }

        public string InvertTsMustBeToolTip { get => InvertTsMustBeDescription; }

        public bool InvertTsMustBe { get; set; }
        #endregion

        #region TuOn

        public string TuTableDescription { get => Localization.TuType; }
        public string TuTableToolTip { get => TuTableDescription; }

        /// <summary>
        /// Filled in the constructor with two entries, ON then OFF, matching the two values that
        /// TuOnTableIndex and TuOffTableIndex can hold.
        /// </summary>
        public ObservableCollection<string> ListTuType { get; set; }

        public string AddressRtuTableDescription { get => Localization.AddressingTable; }
        public string AddressRtuTableToolTip { get => AddressRtuTableDescription; }

        public ObservableCollection<string> ListAddressRtuTable { get; set; }

        private bool _useTuOn { get; set; }
        public bool UseTuOn
        {
            get => _useTuOn;
            set
            {
                _useTuOn = value;
                OnPropertyChanged(nameof(this.UseTuOn));
            }
        }

        public string OutTypeDescription { get => Localization.CommandType; }
        public string OutTypeToolTip { get => OutTypeDescription; }

        public ObservableCollection<string> ListOutType { get; set; }

        private byte _tuOnoutTypeIndex { get; set; }
        public byte TuOnOutTypeIndex
        {
            get => _tuOnoutTypeIndex;
            set
            {
                // Clamps to 0 or 1 because ListOutType has two entries: 0 is the Tu command and 1
                // is the register write. Example: 7 becomes 1, and 1 stays 1.
                _tuOnoutTypeIndex = (byte)(value >= 2 ? 1 : value);
                UpdateTuOnOutTypeIndex();
            }
        }
        /// <summary>
        /// Public so that callers can re-raise every dependent of the out type. Table visibility,
        /// device list, device, parameter list, parameter and invert availability all change
        /// meaning with it.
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
                // The ON/OFF table choice matters only for Tu commands, so it is collapsed for
                // register writes.
                if (TuOnOutTypeIndex == 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        private byte _tuOnTableIndex { get; set; }
        public byte TuOnTableIndex
        {
            get => _tuOnTableIndex;
            set
            {
                // Clamped to 0 or 1. ListTuOn indexes ListTu with this value, so the list and
                // selection are re-raised.
                _tuOnTableIndex = (byte)(value >= 2 ? 1 : value);
                OnPropertyChanged("TuOnTableIndex");
                OnPropertyChanged("ListTuOn");
                OnPropertyChanged("TuOn");
            }
        }

        private byte _tuOnAddressRtuTableIndex { get; set; }
        public byte TuOnAddressRtuTableIndex
        {
            get => _tuOnAddressRtuTableIndex;
            set
            {
                // Clamped to 0 or 1 to match the two ListAddressRtuTable entries. Nothing else
                // reads it here, so only its own name is raised.
                _tuOnAddressRtuTableIndex = (byte)(value >= 2 ? 1 : value);
                OnPropertyChanged("TuOnAddressRtuTableIndex");
            }
        }


        public string TuOnDescription { get => Localization.Address; }
        public string TuOnToolTip { get => TuOnDescription; }

        public List<Device> ListTuOnDevices
        {
            get
            {
                // Out type 0 lists devices that have Tu parameters. Out type 1 lists devices that
                // have Sp parameters.
                if (TuOnOutTypeIndex == 0)
                {
                    List<Device> list = _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count > 0).ToList();
                    return list;
                }
                else
                {
                    List<Device> list = _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList().Count > 0).ToList();
                    return list;
                }

            }
        }
        Device _tuOnDevice;
        public Device TuOnDevice
        {
            get => _tuOnDevice;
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
                if (TuOnOutTypeIndex == 0)
                {
                    var td = TuOnDevice;
                    // Treats each Tu parameter as a ParameterAddressTuDouble, takes its ListTu
                    // entry at TuOnTableIndex, and upcasts that entry to ParameterAddress. A Tu
                    // parameter of another type throws InvalidCastException. A ListTu shorter than
                    // the index plus one throws as well. Example: table index 1 on a device with
                    // two Tu parameters yields their two ListTu[1] entries.
                    var plst = td?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select(t => ((ParameterAddressTuDouble)t).ListTu[TuOnTableIndex]).Select(p => (ParameterAddress)p).ToList();
                    return plst;
                }
                else
                {
                    var td = TuOnDevice;
                    // Register writes use the device's Sp parameters directly. The result is null
                    // when no device is chosen.
                    var plst = td?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
                    return plst;
                }

            }

        }
        ParameterAddress _tuOn;
        public ParameterAddress TuOn
        {
            get => _tuOn;
            set
            {
                _tuOn = value;
                OnPropertyChanged("TuOn");
            }
        }

        public bool InvertTuOn_IsAvailable
        {
            // Inversion is offered only for Tu commands, that is, out type 0.
            get => TuOnOutTypeIndex < 1;
        }

        public string InvertTuOnDescription { get => Localization.Invert; }
        public string InvertTuOnToolTip { get => InvertTuOnDescription; }

        public bool InvertTuOn { get; set; }
        #endregion

        #region TuOff

        /// <summary>
        /// Same rules as the TuOn region but with separate state, so the ON and OFF outputs can
        /// each have their own type, table and target.
        /// </summary>
        private bool _useTuOff { get; set; }
        public bool UseTuOff
        {
            get => _useTuOff;
            set
            {
                _useTuOff = value;
                OnPropertyChanged(nameof(this.UseTuOff));
            }
        }

        private byte _tuOffoutTypeIndex { get; set; }
        public byte TuOffOutTypeIndex
        {
            get => _tuOffoutTypeIndex;
            set
            {
                // Clamped to 0 or 1 like TuOnOutTypeIndex. The update method then re-raises every
                // dependent.
                _tuOffoutTypeIndex = (byte)(value >= 2 ? 1 : value);
                UpdateTuOffOutTypeIndex();
            }
        }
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
                if (TuOffOutTypeIndex == 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        private byte _tuOffTableIndex { get; set; }
        public byte TuOffTableIndex
        {
            get => _tuOffTableIndex;
            set
            {
                _tuOffTableIndex = (byte)(value >= 2 ? 1 : value);
                OnPropertyChanged("TuOffTableIndex");
                OnPropertyChanged("ListTuOff");
                OnPropertyChanged("TuOff");
            }
        }

        private byte _tuOffAddressRtuTableIndex { get; set; }
        public byte TuOffAddressRtuTableIndex
        {
            get => _tuOffAddressRtuTableIndex;
            set
            {
                _tuOffAddressRtuTableIndex = (byte)(value >= 2 ? 1 : value);
                OnPropertyChanged("TuOffAddressRtuTableIndex");
            }
        }


        public string TuOffDescription { get => Localization.Address; }
        public string TuOffToolTip { get => TuOffDescription; }

        public List<Device> ListTuOffDevices
        {
            get
            {
                // Like ListTuOnDevices: Tu devices for out type 0, Sp devices otherwise.
                if (TuOffOutTypeIndex == 0)
                {
                    List<Device> list = _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count > 0).ToList();
                    return list;
                }
                else
                {
                    List<Device> list = _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList().Count > 0).ToList();
                    return list;
                }

            }
        }
        Device _tuOffDevice;
        public Device TuOffDevice
        {
            get => _tuOffDevice;
            set
            {
                _tuOffDevice = value;
                OnPropertyChanged("ListTuOff");
                OnPropertyChanged("TuOff");
            }

        }

        public List<ParameterAddress> ListTuOff
        {
            get
            {
                if (TuOffOutTypeIndex == 0)
                {
                    var td = TuOffDevice;
                    // Same cast and indexing preconditions as ListTuOn, but using TuOffTableIndex.
                    var plst = td?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select(t => ((ParameterAddressTuDouble)t).ListTu[TuOffTableIndex]).Select(p => (ParameterAddress)p).ToList();
                    return plst;
                }
                else
                {
                    var td = TuOffDevice;
                    var plst = td?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
                    return plst;
                }

            }

        }
        ParameterAddress _tuOff;
        public ParameterAddress TuOff
        {
            get => _tuOff;
            set
            {
                _tuOff = value;
                OnPropertyChanged("TuOff");
            }
        }

        public bool InvertTuOff_IsAvailable
        {
            get => TuOffOutTypeIndex < 1;
        }

        public string InvertTuOffDescription { get => Localization.Invert; }
        public string InvertTuOffToolTip { get => InvertTuOffDescription; }

        public bool InvertTuOff { get; set; }
        #endregion

        /// <summary>
        /// Fills the choice lists. Each has two entries, which matches the 0..1 clamps in the index
        /// setters, and the entry order fixes what each index means.
        /// </summary>
        public LogicDODeviceParameterAddressLogicTuTs(string name, Device device, Encm3V5ViewModel viewModel) : base(name, device, viewModel)
        {
            ListOutType = new ObservableCollection<string>();
            ListOutType.Add(Localization.Tu);
            ListOutType.Add(Localization.WriteToRegister);
            ListTuType = new ObservableCollection<string>();
            ListTuType.Add("ON");
            ListTuType.Add("OFF");
            ListAddressRtuTable = new ObservableCollection<string>();
            ListAddressRtuTable.Add("Address RTU 1");
            ListAddressRtuTable.Add("Address RTU 2");
        }



        /// <summary>
        /// The source must be a LogicDODeviceParameterAddressLogicTuTs, or the as-cast gives null
        /// and the first read throws NullReferenceException. Each device is set before its
        /// parameter, and each out type is set before its table index and device, so the setters'
        /// notices fire in dependency order. All values pass through the clamping setters.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            LogicDODeviceParameterAddressLogicTuTs copy = parameter as LogicDODeviceParameterAddressLogicTuTs;
            TsDeviceDevice = copy.TsDeviceDevice;
            TsDevice = copy.TsDevice;
            InvertTsDevice = copy.InvertTsDevice;
            TsMustBeDevice = copy.TsMustBeDevice;
            InvertTsMustBe = copy.InvertTsMustBe;
            // Set after TsDevice, so a TsMustBe equal to the TsDevice just copied would clear
            // TsDevice by the exclusivity rule.
            TsMustBe = copy.TsMustBe;

            UseTuOn = copy.UseTuOn;
            TuOnOutTypeIndex = copy.TuOnOutTypeIndex;
            TuOnTableIndex = copy.TuOnTableIndex;
            TuOnAddressRtuTableIndex = copy.TuOnAddressRtuTableIndex;
            TuOnDevice = copy.TuOnDevice;
            TuOn = copy.TuOn;
            InvertTuOn = copy.InvertTuOn;

            UseTuOff = copy.UseTuOff;
            TuOffOutTypeIndex = copy.TuOffOutTypeIndex;
            TuOffTableIndex = copy.TuOffTableIndex;
            TuOffAddressRtuTableIndex = copy.TuOffAddressRtuTableIndex;
            TuOffDevice = copy.TuOffDevice;
            TuOff = copy.TuOff;
            InvertTuOff = copy.InvertTuOff;
        }
    }
}
