/*
 * Holds automatic-switchover (AVR) entries that each select a device and one of its Ts or Tu
 * parameters. Encm3V5AvrSettings keeps one list of Ts entries and one of Tu entries. When
 * Encm3V5Features.AvrAvailabilityForDevice approves the parent view model, it tells each entry to
 * refresh. Each entry recomputes its device list from the parent's devices on every read. Its
 * Device and parameter getters return the stored selection only while that selection is still in
 * the freshly computed list, and return null otherwise. The stored fields are never cleared, so a
 * selection can reappear if its device returns.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel {
    public class Encm3V5AvrSettings : NotifyPropertyChanged {
        /// <summary>
        /// Must be set before UpdateAvr, which passes it to the availability check.
        /// </summary>
        public Encm3V5ViewModel _parentViewModel { get; set; }

        /// <summary>
        /// Not created by the constructor. Both lists must be assigned before UpdateAvr iterates
        /// them.
        /// </summary>
        public ObservableCollection<Encm3V5TsAvr> ListTsAvr { get; set; }
        public ObservableCollection<Encm3V5TuAvr> ListTuAvr { get; set; }

        public void UpdateAvr() {
            // When the check fails, no entry is refreshed.
            if (Encm3V5Features.AvrAvailabilityForDevice(_parentViewModel)) {
                foreach (var item in ListTsAvr) {
                    item.UpdateDeviceList();
                }
                foreach (var item in ListTuAvr) {
                    item.UpdateDeviceList();
                }
            }
        }

        public Encm3V5AvrSettings(Encm3V5ViewModel viewModel) {
            _parentViewModel = viewModel;
        }
        public void UpdateVersion() {

        }
    }
    public class Encm3V5TsAvr : NotifyPropertyChanged {
        public Encm3V5ViewModel _parentViewModel {
            get; set;
        }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Builds a new collection on every read. A device qualifies if it has at least one
        /// parameter of type Ts.
        /// </summary>
        public ObservableCollection<EncsDevice> DeviceList {
            get {
                return new ObservableCollection<EncsDevice>(
                    _parentViewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == EncsParameterType.Ts).ToList().Count > 0).ToList()
                    );
            }
        }
        private EncsDevice _device;
        public EncsDevice Device {
            get {
                // IndexOf checks membership in the recomputed list. A device that has lost all its
                // Ts parameters therefore reads as null while _device still holds it.
                if (DeviceList.IndexOf(_device) >= 0) {
                    return _device;
                } else {
                    return null;
                }
            }
            set {
                _device = value;
                // Ts is notified as well because its getter depends on Device.
                OnPropertyChanged("Device");
                OnPropertyChanged("Ts");
            }
        }
        /// <summary>
        /// Null when no device is selected; otherwise lists that device's Ts parameters.
        /// </summary>
        public ObservableCollection<EncsParameterAddress> TsList {
            get {
                if (Device != null) {
                    return new ObservableCollection<EncsParameterAddress>(Device.Parameters.Where(p => p.ParameterType == EncsParameterType.Ts).ToList());
                } else {
                    return null;
                }
            }
        }

        private EncsParameterAddress _ts;
        public EncsParameterAddress Ts {
            get {
                // Null when there is no device, or when the stored Ts is not among the current
                // device's Ts parameters.
                if (TsList != null) {
                    if (TsList.IndexOf(_ts) >= 0) {
                        return _ts;
                    } else {
                        return null;
                    }
                } else {
                    return null;
                }
            }
            set {
                _ts = value;
                OnPropertyChanged("Ts");
            }
        }
        /// <summary>
        /// The four logic flags are independent booleans. Nothing here keeps them mutually
        /// exclusive.
        /// </summary>
        private bool _logicXor;
        public bool LogicXor {
            get { return _logicXor; }
            set {
                _logicXor = value;
                OnPropertyChanged("LogicXor");
            }
        }
        private bool _logicAnd;
        public bool LogicAnd {
            get { return _logicAnd; }
            set {
                _logicAnd = value;
                OnPropertyChanged("LogicAnd");
            }
        }
        private bool _logicOr;
        public bool LogicOr {
            get { return _logicOr; }
            set {
                _logicOr = value;
                OnPropertyChanged("LogicOr");
            }
        }
        private bool _logicUse;
        public bool LogicUse {
            get { return _logicUse; }
            set {
                _logicUse = value;
                OnPropertyChanged("LogicUse");
            }
        }
        /// <summary>
        /// Raises notifications in dependency order (list, then device, then parameter), so
        /// bindings re-read each derived value.
        /// </summary>
        public void UpdateDeviceList() {
            OnPropertyChanged("DeviceList");
            OnPropertyChanged("Device");
            OnPropertyChanged("Ts");
        }
        public Encm3V5TsAvr(Encm3V5ViewModel viewModel) {
            _parentViewModel = viewModel;
        }
    }

    public class Encm3V5TuAvr : NotifyPropertyChanged {
        public Encm3V5ViewModel _parentViewModel {
            get; set;
        }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Only Tu parameters whose Address is not 0xFFFF count, and a device is listed if at least
        /// one such parameter remains.
        /// </summary>
        public ObservableCollection<EncsDevice> DeviceList {
            get {
                return new ObservableCollection<EncsDevice>(
                    _parentViewModel.Devices.ListDevices.Where(
                        d => d.Parameters.Where(p => p.ParameterType == EncsParameterType.Tu)
                        .Where(p => p.Address != 0xFFFF).ToList().Count > 0).ToList()
                    );
            }
        }
        private EncsDevice _device;
        public EncsDevice Device {
            get {
                // Same membership check as in the Ts entry: a device that drops out of DeviceList
                // reads as null but stays stored.
                if (DeviceList.IndexOf(_device) >= 0) {
                    return _device;
                } else {
                    return null;
                }
            }
            set {
                _device = value;
                OnPropertyChanged("Device");
                OnPropertyChanged("Tu");
            }
        }
        /// <summary>
        /// Uses the same two filters as DeviceList, so every listed device yields a non-empty
        /// TuList.
        /// </summary>
        public ObservableCollection<EncsParameterAddress> TuList {
            get {
                if (Device != null) {
                    return new ObservableCollection<EncsParameterAddress>(
                        Device.Parameters.Where(p => p.ParameterType == EncsParameterType.Tu)
                        .Where(p => p.Address != 0xFFFF).ToList());
                } else {
                    return null;
                }
            }
        }

        private EncsParameterAddress _tu;
        public EncsParameterAddress Tu {
            get {
                // Returns the stored Tu only while it is in the current device's filtered Tu list.
                if (TuList != null) {
                    if (TuList.IndexOf(_tu) >= 0) {
                        return _tu;
                    } else {
                        return null;
                    }
                } else {
                    return null;
                }
            }
            set {
                _tu = value;
                OnPropertyChanged("Tu");
            }
        }
        /// <summary>
        /// Each instance builds its own option list with two entries.
        /// </summary>
        private ObservableCollection<EnumDescriptor> _typeList = new ObservableCollection<EnumDescriptor>
        {
            new EnumDescriptor(0, 0,0,"SC","Single command"),
            new EnumDescriptor(1, 1,1,"DC","Double command"),
        };
        public ObservableCollection<EnumDescriptor> TypeList => _typeList;
        private EnumDescriptor _type;
        public EnumDescriptor Type {
            get { return _type; }
            set {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        private ObservableCollection<EnumDescriptor> _stateList = new ObservableCollection<EnumDescriptor>
        {
            new EnumDescriptor(0, 0,0,"OFF","OFF"),
            new EnumDescriptor(1, 1,1,"ON","ON"),
        };
        public ObservableCollection<EnumDescriptor> StateList => _stateList;
        private EnumDescriptor _state;
        public EnumDescriptor State {
            get { return _state; }
            set {
                _state = value;
                OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// Four time options, whose descriptions partly come from localized resources.
        /// </summary>
        private ObservableCollection<EnumDescriptor> _timeList = new ObservableCollection<EnumDescriptor>
        {
            new EnumDescriptor(0, 0,0,"no additional definition", Properties.Localization.NoAdditionalDefinition),
            new EnumDescriptor(1, 1,1,"short pulse duration", Properties.Localization.ShortPulseDuration),
            new EnumDescriptor(2, 2,2,"long duration pulse", "длинный импульс (определен на КП)"),
            new EnumDescriptor(3, 3,3,"persistent output", "255 сек"),
        };
        public ObservableCollection<EnumDescriptor> TimeList => _timeList;
        private EnumDescriptor _time;
        public EnumDescriptor Time {
            get { return _time; }
            set {
                _time = value;
                OnPropertyChanged("Time");
            }
        }
        /// <summary>
        /// Plain auto-property that raises no change notification.
        /// </summary>
        public ushort Timeout { get; set; }
        /// <summary>
        /// Mirrors the Ts version: raises notifications for DeviceList, Device and Tu in dependency
        /// order.
        /// </summary>
        public void UpdateDeviceList() {
            OnPropertyChanged("DeviceList");
            OnPropertyChanged("Device");
            OnPropertyChanged("Tu");
        }

        public Encm3V5TuAvr(Encm3V5ViewModel viewModel) {
            _parentViewModel = viewModel;
        }
    }

}
