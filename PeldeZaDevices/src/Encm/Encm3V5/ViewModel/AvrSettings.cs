/*
 * Holds the automatic-switching (AVR) settings of an Encm3V5 view model: lists of TsAvr and TuAvr
 * entries, each bound to one polled device and one of its parameters. The choices are never stored
 * as lists. DeviceList, DeviceRef and the parameter lists are computed again from the view model's
 * devices on every read, so a choice whose device or parameter has gone reads back as null. When
 * the device set changes, AvrSettings.UpdateAvr calls UpdateDeviceList on every entry, and each
 * entry raises change notifications so bindings read these values again.
 */
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class AvrSettings : NotifyPropertyChanged
    {
        public Encm3V5ViewModel _viewModel { get; set; }
        public ObservableCollection<TsAvr> ListTsAvr { get; set; }
        public ObservableCollection<TuAvr> ListTuAvr { get; set; }

        /// <summary>
        /// Refreshes the device lists only when Encm3V5Features.AvrAvailabilityForDevice approves
        /// the view model. ListTsAvr and ListTuAvr must be assigned first, because the constructor
        /// leaves them unset.
        /// </summary>
        public void UpdateAvr()
        {
            if (Encm3V5Features.AvrAvailabilityForDevice(_viewModel))
            {
                foreach (var avr in ListTsAvr)
                    avr.UpdateDeviceList();
                foreach (var avr in ListTuAvr)
                    avr.UpdateDeviceList();
            }
        }
        public AvrSettings(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public void UpdateVersion()
        {
            
        }
    }

    /// <summary>
    /// One AVR input entry that points at a device and one of its Ts parameters, with four logic
    /// flags kept beside it.
    /// </summary>
    public class TsAvr : NotifyPropertyChanged
    {
        public Encm3V5ViewModel _viewModel { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        private Device _device;
        /// <summary> Устройства у которых есть Ts</summary>
        public ObservableCollection<Device> DeviceList
        {
            // Built anew on each read from the view model's ListDevices, keeping devices that have
            // at least one parameter of type Ts. A device whose last Ts parameter is removed drops
            // out on the next read.
            get => new ObservableCollection<Device>(_viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0).ToList());
        }

        public Device DeviceRef
        {
            get
            {
                // The stored device is returned only while it is still in the filtered list. The
                // field itself is kept, so the choice reappears if the device qualifies again.
                if (DeviceList.IndexOf(_device) >= 0)
                    return _device;
                else
                    return null;
            }
            set
            {
                _device = value;
                OnPropertyChanged("DeviceRef");
                // TsList and Ts depend on the chosen device, so they are announced together with
                // it.
                OnPropertyChanged("TsList");
                OnPropertyChanged("Ts");
            }
        }
        
        private ParameterAddress _ts;
        /// <summary> Параметры устройства с типом Ts</summary>
        public ObservableCollection<ParameterAddress> TsList
        {
            // Null when no valid device is chosen, otherwise that device's Ts parameters, built
            // fresh on each read.
            get => (DeviceRef != null) ?
                new ObservableCollection<ParameterAddress>(DeviceRef.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList()) : null;
        }

        public ParameterAddress Ts
        {
            get
            {
                // Same layered check as DeviceRef: null if there is no valid device, or if the
                // stored parameter is no longer among that device's Ts parameters.
                if (TsList != null)
                {
                    if (TsList.IndexOf(_ts) >= 0)
                        return _ts;
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {
                _ts = value;
                OnPropertyChanged("Ts");
            }
        }

        private bool _logicXor;
        public bool LogicXor
        {
            get => _logicXor;
            set
            {
                _logicXor = value;
                OnPropertyChanged("LogicXor");
            }
        }

        private bool _logicAnd;
        public bool LogicAnd
        {
            get => _logicAnd;
            set
            {
                _logicAnd = value;
                OnPropertyChanged("LogicAnd");
            }
        }

        private bool _logicOr;
        public bool LogicOr
        {
            get => _logicOr;
            set
            {
                _logicOr = value;
                OnPropertyChanged("LogicOr");
            }
        }

        private bool _logicUse;
        public bool LogicUse
        {
            get => _logicUse;
            set
            {
                _logicUse = value;
                OnPropertyChanged("LogicUse");
            }
        }


        /// <summary>
        /// Raises notifications only; the getters above do the actual re-filtering when bindings
        /// read them again.
        /// </summary>
        public void UpdateDeviceList()
        {
            OnPropertyChanged("DeviceList");
            OnPropertyChanged("DeviceRef");
            OnPropertyChanged("Ts");
        }

        public TsAvr(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }


    /// <summary>
    /// One AVR output entry that points at a device and one of its Tu parameters, with command
    /// type, state, pulse-time option and timeout.
    /// </summary>
    public class TuAvr : NotifyPropertyChanged
    {
        public Encm3V5ViewModel _viewModel { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        private Device _device;
        /// <summary> Устройства у которых есть tu с заполненным RTU адресом </summary>
        public ObservableCollection<Device> DeviceList
        {
            // Keeps devices having a Tu parameter whose AddressRtu is not 65535; a Tu parameter
            // with AddressRtu 65535 does not make its device eligible.
            get => new ObservableCollection<Device>(_viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => (p.ParameterType == ParameterTypeEnum.Tu) && (p.AddressRtu != 65535)).ToList().Count > 0).ToList());
        }


        public Device DeviceRef
        {
            get
            {
                // Returns null once the stored device no longer passes the DeviceList filter, for
                // example after its last qualifying Tu parameter is set to AddressRtu 65535.
                if (DeviceList.IndexOf(_device) >= 0)
                    return _device;
                else
                    return null;
            }
            set
            {
                _device = value;
                OnPropertyChanged("DeviceRef");
                OnPropertyChanged("TuList");
                OnPropertyChanged("Tu");
            }
        }

        private ParameterAddress _tu;
        /// <summary> Параметры устройства с типом tu</summary>
        public ObservableCollection<ParameterAddress> TuList
        {
            // Applies the same AddressRtu filter as DeviceList, so every parameter offered here
            // belongs to an eligible device.
            get => (DeviceRef != null) ?
                new ObservableCollection<ParameterAddress>(DeviceRef.Parameters.Where(p => (p.ParameterType == ParameterTypeEnum.Tu) && (p.AddressRtu != 65535)).ToList()) : null;
        }

        public ParameterAddress Tu
        {
            get
            {
                if (TuList != null)
                {
                    if (TuList.IndexOf(_tu) >= 0)
                        return _tu;
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {
                _tu = value;

                OnPropertyChanged("Tu");
            }
        }

        /// <summary>
        /// Fixed option lists, one per entry instance, used as binding sources for the Type, State
        /// and Time selections.
        /// </summary>
        private ObservableCollection<EnumDescriptor> _typeList = new ObservableCollection<EnumDescriptor>
        {
            new EnumDescriptor(0, 0, 0, "SC", "Single command"),
            new EnumDescriptor(1, 1, 1, "DC", "Double command")
        };
        public ObservableCollection<EnumDescriptor> TypeList { get => _typeList; }

        private EnumDescriptor _type;
        public EnumDescriptor Type
        {
            get => _type;
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        
        private ObservableCollection<EnumDescriptor> _stateList = new ObservableCollection<EnumDescriptor>
        {
            new EnumDescriptor(0, 0, 0, "OFF", "OFF"),
            new EnumDescriptor(1, 1, 1, "ON", "ON")
        };
        public ObservableCollection<EnumDescriptor> StateList  { get => _stateList; }

        private EnumDescriptor _state;
        public EnumDescriptor State
        {
            get => _state;
            set
            {
                _state = value;
                OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// Four pulse-time options with codes 0 to 3; the description texts come from Localization.
        /// </summary>
        private ObservableCollection<EnumDescriptor> _timeList = new ObservableCollection<EnumDescriptor>
        {
            new EnumDescriptor(0, 0, 0, "no additional definition", Localization.NoAdditionalDefinition),
            new EnumDescriptor(1, 1, 1, "short pulse duration", Localization.ShortPulseDurationDescription),
            new EnumDescriptor(2, 2, 2, "long duration pulse", Localization.LongPulseDurationDescription),
            new EnumDescriptor(3, 3, 3, Localization.PersistentOutput, "255 " + Localization.UnitSec)
        };
        public ObservableCollection<EnumDescriptor> TimeList  { get => _timeList; }

        private EnumDescriptor _time;
        public EnumDescriptor Time
        {
            get => _time;
            set
            {
                _time = value;
                OnPropertyChanged("Time");
            }
        }
        public ushort Timeout { get; set; }

        public void UpdateDeviceList()
        {
            OnPropertyChanged("DeviceList");
            OnPropertyChanged("DeviceRef");
            OnPropertyChanged("Tu");
        }
        public TuAvr(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
