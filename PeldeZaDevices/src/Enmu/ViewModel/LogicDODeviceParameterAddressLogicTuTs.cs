/*
 * Holds the settings for a logic parameter that links two Ts signals with separate ON and OFF
 * commands, where each command comes either from Tu parameters or, for the register-write type,
 * from Sp parameters. Each selection is a cascade: a device list filtered by parameter type, then
 * the chosen device, then that device's matching parameters. The setters raise PropertyChanged for
 * every dependent property, so bound lists and visibilities refresh. The two Ts selections exclude
 * each other, and neither one offers this parameter itself. CopySpecific copies every setting from
 * another instance of the same class through the setters.
 */
using PeldeZa.Encs.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class LogicDODeviceParameterAddressLogicTuTs : ParameterAddress
    {
        /// <summary>
        /// Fills the three choice lists the view binds to, each with exactly two entries, which is
        /// why every index setter below clamps to 0..1. In ListOutType, index 0 means a Tu command
        /// and index 1 a register write. The index into ListTuTable picks which
        /// ParameterAddressTuDouble.ListTu entry ListTuOn and ListTuOff offer.
        /// </summary>
        public LogicDODeviceParameterAddressLogicTuTs(string name, ParameterTypeEnum parameterType, Device device, EnmuViewModel viewModel) :
            base(name, parameterType, device, viewModel)
        {
            ListOutType = new ObservableCollection<string>();
            ListOutType.Add(Properties.Localization.Tu);
            ListOutType.Add(Properties.Localization.WriteToRegister);

            ListTuTable = new ObservableCollection<string>();
            ListTuTable.Add("ON");
            ListTuTable.Add("OFF");

            ListAddressRtuTable = new ObservableCollection<string>();
            ListAddressRtuTable.Add("Address RTU 1");
            ListAddressRtuTable.Add("Address RTU 2");
        }

        /// <summary>
        /// Always visible for this parameter kind, so the view shows the Tu/Ts logic settings
        /// block.
        /// </summary>
        public override Visibility LogicalDOTuTsSettingsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        #region TsDevice

        public string TsDeviceDescription
        {
            get
            {
                return Properties.Localization.TuState;
            }
        }

        public string TsDeviceToolTip
        {
            get
            {
                return TsDeviceDescription;
            }
        }

        /// <summary>
        /// Offers every device that has at least one Ts parameter, except the parent device when
        /// its only Ts parameter is this one, since this parameter is never offered as its own
        /// source. For example, a parent whose Ts parameters are just this one is removed, while a
        /// parent with this one and one more Ts parameter stays. A new list is built on each read.
        /// </summary>
        public List<Device> ListTsDeviceDevices
        {
            get
            {
                List<Device> devicesTs = _viewModel.Devices.ListDevices.Where(
                    d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0)?.ToList();

                if (devicesTs?.IndexOf(ParentDevice) >= 0)
                {
                    if (ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Count(x => x != this) == 0)
                        devicesTs?.Remove(ParentDevice);
                }

                return devicesTs;
            }
        }

        private Device _tsDeviceDevice;

        /// <summary>
        /// Only raises notifications so ListTsDevice and TsDevice are re-read; _tsDevice itself is
        /// left unchanged when the device changes.
        /// </summary>
        public Device TsDeviceDevice
        {
            get
            {
                return _tsDeviceDevice;
            }

            set
            {
                _tsDeviceDevice = value;
                OnPropertyChanged("ListTsDevice");
                OnPropertyChanged("TsDevice");
            }
        }

        /// <summary>
        /// Ts parameters of the chosen TsDeviceDevice with this parameter removed; null while no
        /// device is chosen.
        /// </summary>
        public List<ParameterAddress> ListTsDevice
        {
            get
            {
                List<ParameterAddress> parametersTs = TsDeviceDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts)?.ToList();

                if (parametersTs?.Count(x => x == this) > 0)
                    parametersTs?.Remove(this);

                return parametersTs;
            }
        }

        private ParameterAddress _tsDevice;

        /// <summary>
        /// TsDevice and TsMustBe may not name the same parameter. Picking one that is already
        /// TsMustBe clears the TsMustBe backing field directly, which avoids re-entering the
        /// TsMustBe setter. Both notifications are raised so the view drops the cleared choice.
        /// </summary>
        public ParameterAddress TsDevice
        {
            get
            {
                return _tsDevice;
            }

            set
            {
                _tsDevice = value;

                if (TsMustBe == value)
                    _tsMustBe = null;

                OnPropertyChanged("TsDevice");
                OnPropertyChanged("TsMustBe");
            }
        }

        public string InvertTsDeviceDescription
        {
            get
            {
                return Properties.Localization.Invert;
            }
        }

        public string InvertTsDeviceToolTip
        {
            get
            {
                return InvertTsDeviceDescription;
            }
        }

        /// <summary>
        /// Plain auto-property with no PropertyChanged, so a change made in code is not pushed to
        /// the view.
        /// </summary>
        public bool InvertTsDevice { get; set; }

        #endregion TsDevice

        #region TsMustBe

        public string TsMustBeDescription
        {
            get
            {
                return Properties.Localization.ControlSignal;
            }
        }

        public string TsMustBeToolTip
        {
            get
            {
                return TsMustBeDescription;
            }
        }

        /// <summary>
        /// Same filter as ListTsDeviceDevices: devices with any Ts parameter, dropping the parent
        /// when this is its only Ts parameter.
        /// </summary>
        public List<Device> ListTsMustBeDevices
        {
            get
            {
                List<Device> devicesTs = _viewModel.Devices.ListDevices.Where(
                    d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0)?.ToList();

                if (devicesTs?.IndexOf(ParentDevice) >= 0)
                {
                    if (ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Count(x => x != this) == 0)
                        devicesTs?.Remove(ParentDevice);
                }

                return devicesTs;
            }
        }

        private Device _tsMustBeDevice;

        /// <summary>
        /// Like TsDeviceDevice, only refreshes the dependent list and selection without clearing
        /// _tsMustBe.
        /// </summary>
        public Device TsMustBeDevice
        {
            get
            {
                return _tsMustBeDevice;
            }

            set
            {
                _tsMustBeDevice = value;
                OnPropertyChanged("ListTsMustBe");
                OnPropertyChanged("TsMustBe");
            }
        }

        /// <summary>
        /// Ts parameters of TsMustBeDevice minus this one; null while no device is chosen.
        /// </summary>
        public List<ParameterAddress> ListTsMustBe
        {
            get
            {
                List<ParameterAddress> parametersTs = TsMustBeDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts)?.ToList();

                if (parametersTs?.Count(x => x == this) > 0)
                    parametersTs?.Remove(this);

                return parametersTs;
            }
        }

        private ParameterAddress _tsMustBe;

        /// <summary>
        /// Mirror of the TsDevice setter: a value equal to TsDevice clears _tsDevice, so one Ts
        /// parameter never fills both slots.
        /// </summary>
        public ParameterAddress TsMustBe
        {
            get
            {
                return _tsMustBe;
            }

            set
            {
                _tsMustBe = value;

                if (TsDevice == value)
                    _tsDevice = null;

                OnPropertyChanged("TsDevice");
                OnPropertyChanged("TsMustBe");
            }
        }

        public string InvertTsMustBeDescription
        {
            get
            {
                return Properties.Localization.Invert;
            }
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

        #region LogicTu

        public string TuTableDescription
        {
            get
            {
                return Properties.Localization.TuType;
            }
        }

        public string TuTableToolTip
        {
            get
            {
                return TuTableDescription;
            }
        }

        public ObservableCollection<string> ListTuTable { get; set; }

        public string AddressRtuTableDescription
        {
            get
            {
                return Properties.Localization.AddressingTable;
            }
        }

        public string AddressRtuTableToolTip
        {
            get
            {
                return AddressRtuTableDescription;
            }
        }

        public ObservableCollection<string> ListAddressRtuTable { get; set; }

        private bool _useTuOn { get; set; }

        /// <summary>
        /// Enables the ON command; only this flag's own notification is raised.
        /// </summary>
        public bool UseTuOn
        {
            get { return _useTuOn; }
            set
            {
                _useTuOn = value;
                OnPropertyChanged("UseTuOn");
            }
        }

        public string OutTypeDescription
        {
            get
            {
                return Properties.Localization.CommandType;
            }
        }

        public string OutTypeToolTip
        {
            get
            {
                return OutTypeDescription;
            }
        }

        public ObservableCollection<string> ListOutType { get; set; }

        private byte _tuOnoutTypeIndex { get; set; }
        /// <summary>
        /// Any value of 2 or more becomes 1 (for example 5 → 1), keeping a valid index into the
        /// two-entry ListOutType; 0 selects Tu parameters and 1 selects Sp parameters for the ON
        /// command.
        /// </summary>
        public byte TuOnOutTypeIndex
        {
            get
            {
                return _tuOnoutTypeIndex;
            }
            set
            {
                _tuOnoutTypeIndex = (byte)((value >= 2) ? 1 : value);
                UpdateTuOnOutTypeIndex();
            }
        }
        
        /// <summary>
        /// Raises notifications for every property derived from TuOnOutTypeIndex: table visibility,
        /// device list, device, parameter list, chosen parameter and invert availability. Being
        /// public, it lets callers push a refresh without reassigning the index.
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

        /// <summary>
        /// The ON/OFF table choice matters only for Tu commands, so it is shown only while the out
        /// type is 0.
        /// </summary>
        public Visibility TuOnTableVisibility
        {
            get
            {
                if (TuOnOutTypeIndex == 0)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        private byte _tuOnTableIndex { get; set; }
        /// <summary>
        /// Clamped to 0..1 like the out type; it selects which ListTu entry of each Tu parameter
        /// ListTuOn offers, so ListTuOn and TuOn are refreshed.
        /// </summary>
        public byte TuOnTableIndex
        {
            get
            {
                return _tuOnTableIndex;
            }
            set
            {
                _tuOnTableIndex = (byte)((value >= 2) ? 1 : value);
                OnPropertyChanged("TuOnTableIndex");
                OnPropertyChanged("ListTuOn");
                OnPropertyChanged("TuOn");
            }
        }

        private byte _tuOnAddressRtuTableIndex { get; set; }
        /// <summary>
        /// Clamped to 0..1 for the two-entry ListAddressRtuTable; nothing else in this class reads
        /// it, so only its own notification is raised.
        /// </summary>
        public byte TuOnAddressRtuTableIndex
        {
            get
            {
                return _tuOnAddressRtuTableIndex;
            }
            set
            {
                _tuOnAddressRtuTableIndex = (byte)((value >= 2) ? 1 : value);
                OnPropertyChanged("TuOnAddressRtuTableIndex");
            }
        }

        #region TuOnDevice

        public string TuOnDescription
        {
            get
            {
                return Properties.Localization.Address;
            }
        }

        public string TuOnToolTip
        {
            get
            {
                return TuOnDescription;
            }
        }

        /// <summary>
        /// Devices holding at least one Tu parameter for out type 0, otherwise devices holding at
        /// least one Sp parameter; built anew on each read.
        /// </summary>
        public List<Device> ListTuOnDevices
        {
            get
            {
                if (TuOnOutTypeIndex == 0)
                    return _viewModel.Devices.ListDevices.Where(
                        d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count > 0)?.ToList();
                else
                    return _viewModel.Devices.ListDevices.Where(
                        d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList().Count > 0)?.ToList();
            }
        }

        private Device _tuOnDevice;

        /// <summary>
        /// Refreshes ListTuOn and TuOn; the current _tuOn is not cleared.
        /// </summary>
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

        /// <summary>
        /// For out type 0, each Tu parameter of TuOnDevice must be a ParameterAddressTuDouble or
        /// the cast throws InvalidCastException, and each contributes its ListTu entry at
        /// TuOnTableIndex. With index 1, a device with three Tu parameters yields their three
        /// index-1 entries. For out type 1 the device's Sp parameters are returned as they are. The
        /// result is null when no device is chosen.
        /// </summary>
        public List<ParameterAddress> ListTuOn
        {
            get
            {
                if (TuOnOutTypeIndex == 0)
                    return TuOnDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu)?.Select(t => ((ParameterAddressTuDouble)t).ListTu[TuOnTableIndex])?.Select(p => (ParameterAddress)p)?.ToList();
                else
                    return TuOnDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp)?.ToList();
            }
        }

        private ParameterAddress _tuOn;
        public ParameterAddress TuOn
        {
            get
            {
                return _tuOn;
            }

            set
            {
                _tuOn = value;
                OnPropertyChanged("TuOn");
            }
        }

        /// <summary>
        /// Inversion applies only to Tu commands, so it is offered only for out type 0.
        /// </summary>
        public bool InvertTuOn_IsAvailable
        {
            get
            {
                return TuOnOutTypeIndex < 1;
            }
        }

        public string InvertTuOnDescription
        {
            get
            {
                return Properties.Localization.Invert;
            }
        }

        public string InvertTuOnToolTip
        {
            get
            {
                return InvertTuOnDescription;
            }
        }

        public bool InvertTuOn { get; set; }

        #endregion TuOnDevice

        private bool _useTuOff { get; set; }

        /// <summary>
        /// Enables the OFF command; the OFF settings below mirror the ON settings field for field
        /// and are kept independently of them.
        /// </summary>
        public bool UseTuOff
        {
            get { return _useTuOff; }
            set
            {
                _useTuOff = value;
                OnPropertyChanged("UseTuOff");
            }
        }

        private byte _tuOffoutTypeIndex { get; set; }
        /// <summary>
        /// Clamped to 0..1 as for TuOnOutTypeIndex (for example 3 → 1), then refreshed through
        /// UpdateTuOffOutTypeIndex.
        /// </summary>
        public byte TuOffOutTypeIndex
        {
            get
            {
                return _tuOffoutTypeIndex;
            }
            set
            {
                _tuOffoutTypeIndex = (byte)((value >= 2) ? 1 : value);
                UpdateTuOffOutTypeIndex();
            }
        }
        
        /// <summary>
        /// Same notification set as UpdateTuOnOutTypeIndex, for the OFF properties.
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
                if (TuOffOutTypeIndex == 0)
                    return Visibility.Visible;
                
                return Visibility.Collapsed;
            }
        }

        private byte _tuOffTableIndex { get; set; }
        /// <summary>
        /// Selects the ListTu entry used by ListTuOff; clamped to 0..1.
        /// </summary>
        public byte TuOffTableIndex
        {
            get
            {
                return _tuOffTableIndex;
            }
            set
            {
                _tuOffTableIndex = (byte)((value >= 2) ? 1 : value);
                OnPropertyChanged("TuOffTableIndex");
                OnPropertyChanged("ListTuOff");
                OnPropertyChanged("TuOff");
            }
        }

        private byte _tuOffAddressRtuTableIndex { get; set; }
        /// <summary>
        /// Clamped to 0..1; raises only its own notification.
        /// </summary>
        public byte TuOffAddressRtuTableIndex
        {
            get
            {
                return _tuOffAddressRtuTableIndex;
            }
            set
            {
                _tuOffAddressRtuTableIndex = (byte)((value >= 2) ? 1 : value);
                OnPropertyChanged("TuOffAddressRtuTableIndex");
            }
        }

        #region TuOffDevice

        public string TuOffDescription
        {
            get
            {
                return Properties.Localization.Address;
            }
        }

        public string TuOffToolTip
        {
            get
            {
                return TuOffDescription;
            }
        }

        /// <summary>
        /// Same filter as ListTuOnDevices, keyed by TuOffOutTypeIndex.
        /// </summary>
        public List<Device> ListTuOffDevices
        {
            get
            {
                if (TuOffOutTypeIndex == 0)
                    return _viewModel.Devices.ListDevices.Where(
                        d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count > 0)?.ToList();
                else
                    return _viewModel.Devices.ListDevices.Where(
                        d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList().Count > 0)?.ToList();
            }
        }

        private Device _TuOffDevice;

        /// <summary>
        /// Refreshes ListTuOff and TuOff without clearing _TuOff.
        /// </summary>
        public Device TuOffDevice
        {
            get
            {
                return _TuOffDevice;
            }

            set
            {
                _TuOffDevice = value;
                OnPropertyChanged("ListTuOff");
                OnPropertyChanged("TuOff");
            }
        }

        /// <summary>
        /// Same projection as ListTuOn using TuOffTableIndex, with the same requirement that every
        /// Tu parameter be a ParameterAddressTuDouble.
        /// </summary>
        public List<ParameterAddress> ListTuOff
        {
            get
            {
                if (TuOffOutTypeIndex == 0)
                    return TuOffDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu)?.Select(t => ((ParameterAddressTuDouble)t).ListTu[TuOffTableIndex])?.Select(p => (ParameterAddress)p)?.ToList();
                else
                    return TuOffDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp)?.ToList();
            }
        }

        private ParameterAddress _TuOff;
        public ParameterAddress TuOff
        {
            get
            {
                return _TuOff;
            }

            set
            {
                _TuOff = value;
                OnPropertyChanged("TuOff");
            }
        }

        /// <summary>
        /// True only for out type 0, as for the ON command.
        /// </summary>
        public bool InvertTuOff_IsAvailable
        {
            get
            {
                return TuOffOutTypeIndex < 1;
            }
        }

        public string InvertTuOffDescription
        {
            get
            {
                return Properties.Localization.Invert;
            }
        }

        public string InvertTuOffToolTip
        {
            get
            {
                return InvertTuOffDescription;
            }
        }

        public bool InvertTuOff { get; set; }

        #endregion TuOffDevice

        #endregion LogicTu

        /// <summary>
        /// Expects a LogicDODeviceParameterAddressLogicTuTs; with the as cast, any other type or
        /// null leaves paramTs null and the first read throws NullReferenceException. Values go
        /// through the setters so clamping and notifications apply, and each device is set before
        /// the parameter chosen from it. In each Tu group the out type is assigned before the table
        /// index and device, since it decides which lists are valid.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            var paramTs = parameter as LogicDODeviceParameterAddressLogicTuTs;

            TsDeviceDevice = paramTs.TsDeviceDevice;
            TsDevice = paramTs.TsDevice;
            InvertTsDevice = paramTs.InvertTsDevice;

            // TsMustBe is assigned after TsDevice, so if the source held the same parameter in
            // both, the TsMustBe setter clears TsDevice and TsMustBe keeps the value.
            TsMustBeDevice = paramTs.TsMustBeDevice;
            InvertTsMustBe = paramTs.InvertTsMustBe;
            TsMustBe = paramTs.TsMustBe;

            UseTuOn = paramTs.UseTuOn;
            TuOnOutTypeIndex = paramTs.TuOnOutTypeIndex;
            TuOnTableIndex = paramTs.TuOnTableIndex;
            TuOnAddressRtuTableIndex = paramTs.TuOnAddressRtuTableIndex;
            TuOnDevice = paramTs.TuOnDevice;
            TuOn = paramTs.TuOn;
            InvertTuOn = paramTs.InvertTuOn;

            UseTuOff = paramTs.UseTuOff;
            TuOffOutTypeIndex = paramTs.TuOffOutTypeIndex;
            TuOffTableIndex = paramTs.TuOffTableIndex;
            TuOffAddressRtuTableIndex = paramTs.TuOffAddressRtuTableIndex;
            TuOffDevice = paramTs.TuOffDevice;
            TuOff = paramTs.TuOff;
            InvertTuOff = paramTs.InvertTuOff;
        }
    }
}
