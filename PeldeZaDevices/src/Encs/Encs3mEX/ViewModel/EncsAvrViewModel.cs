/*
 * Holds the settings of TS and TU AVR entries. EncsAvrSettings keeps the two entry lists and, when
 * the feature check allows it for the parent view model, asks each entry to refresh. Each entry
 * rebuilds its device list and parameter list from the parent's devices on every read. The Device
 * and Ts/Tu getters return the stored choice only while it is still in those lists and null
 * otherwise, and the backing field keeps its value. Refresh calls only raise change notifications
 * so bindings read the recomputed values again.
 */
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class EncsAvrSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// Source of the device list and the argument to the feature check.
        /// </summary>
        public Encs3mEXViewModel _parentViewModel { get; set; }
        /// <summary>
        /// The constructor does not create these lists; they must be assigned before UpdateAvr runs
        /// past the feature check.
        /// </summary>
        public ObservableCollection<EncsTsAvr> ListTsAvr { get; set; }
        public ObservableCollection<EncsTuAvr> ListTuAvr { get; set; }



        /// <summary>
        /// Вызывает обновление списка доступных ТС и ТУ в зависимости от версии ЭНЦС
        /// </summary>
        public void UpdateAvr()
        {
            // When AVR is unavailable for the parent, no entry is refreshed.
            if (!Encs3mEXFeatures.AvrAvailabilityForDevice(_parentViewModel))
                return;

            //выбранная модель ЭНЦС может не поддерживать АВР вовсе.
            foreach (var tsAvr in ListTsAvr)
            {
                tsAvr.UpdateDeviceList();
            }
            foreach (var tuAvr in ListTuAvr)
            {
                tuAvr.UpdateDeviceList();
            }
        }

        public EncsAvrSettings(Encs3mEXViewModel viewModel)
        {
            _parentViewModel = viewModel;
        }

        public void UpdateVersion()
        {
        }
    }




    public class EncsTsAvr : NotifyPropertyChanged
    {
        /// <summary>
        /// Keeps the last assigned choice even after it drops out of the lists, so it comes back if
        /// the device or parameter reappears.
        /// </summary>
        private EncsDevice _device;
        private EncsParameterAddress _ts;

        private bool _logicXor;
        private bool _logicAnd;
        private bool _logicOr;
        private bool _logicUse;


        public Encs3mEXViewModel _parentViewModel { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }

        public ObservableCollection<EncsDevice> DeviceList
        {
            // A new collection is built on each read, holding devices with at least one Ts
            // parameter: of devices with [Ts, Tu] and [Tu], only the first is listed.
            get { return new ObservableCollection<EncsDevice>(_parentViewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == EncsParameterType.Ts).ToList().Count > 0).ToList()); }
        }
        public EncsDevice Device
        {
            get
            {
                // Checked against a freshly built list, so a device that no longer has Ts
                // parameters reads as null.
                if (DeviceList.IndexOf(_device) >= 0)
                    return _device;
                else return null;
            }
            set
            {
                _device = value;
                OnPropertyChanged("Device");
                // Ts is notified as well because its validity depends on the selected device.
                OnPropertyChanged("Ts");
            }
        }


        public ObservableCollection<EncsParameterAddress> TsList
        {
            get
            {
                // Null when no listed device is selected, which also makes Ts read as null.
                if (Device != null)
                    return new ObservableCollection<EncsParameterAddress>(Device.Parameters.Where(p => p.ParameterType == EncsParameterType.Ts).ToList());
                return null;
            }
        }
        public EncsParameterAddress Ts
        {
            get
            {
                if (TsList != null)
                {
                    if (TsList.IndexOf(_ts) >= 0)
                        return _ts;
                    else return null;
                }
                else return null;
            }
            set { _ts = value; OnPropertyChanged("Ts"); }
        }


        /// <summary>
        /// The four flags are independent; no setter clears the others.
        /// </summary>
        public bool LogicXor { get { return _logicXor; } set { _logicXor = value; OnPropertyChanged("LogicXor"); } }
        public bool LogicAnd { get { return _logicAnd; } set { _logicAnd = value; OnPropertyChanged("LogicAnd"); } }
        public bool LogicOr { get { return _logicOr; } set { _logicOr = value; OnPropertyChanged("LogicOr"); } }
        public bool LogicUse { get { return _logicUse; } set { _logicUse = value; OnPropertyChanged("LogicUse"); } }

        /// <summary>
        /// Forces bindings to read the device list and both selections again after the parent's
        /// devices change.
        /// </summary>
        public void UpdateDeviceList() { OnPropertyChanged("DeviceList"); OnPropertyChanged("Device"); OnPropertyChanged("Ts"); }

        public EncsTsAvr(Encs3mEXViewModel viewModel)
        {
            _parentViewModel = viewModel;
        }
    }




    public class EncsTuAvr : NotifyPropertyChanged
    {
        private EncsDevice _device;
        private EncsParameterAddress _tu;


        /// <summary>
        /// Each instance gets its own copies of these fixed option lists.
        /// </summary>
        private ObservableCollection<EnumDescriptor> _typeList = new ObservableCollection<EnumDescriptor>
        {
            new EnumDescriptor(0, 0,0, "SC" ,"Single command"),
            new EnumDescriptor(1, 1,1, "DC" ,"Double command"),
        };

        private ObservableCollection<EnumDescriptor> _stateList = new ObservableCollection<EnumDescriptor>
        {
            new EnumDescriptor(0, 0,0, "OFF" ,"OFF"),
            new EnumDescriptor(1, 1,1, "ON" ,"ON"),
        };

        private ObservableCollection<EnumDescriptor> _timeList = new ObservableCollection<EnumDescriptor>
        {
            new EnumDescriptor(0, 0,0, "no additional definition" ,Localization.NoAdditionalDefinition),
            new EnumDescriptor(1, 1,1, "short pulse duration" , Localization.ShortPulseDuration),
            new EnumDescriptor(2, 2,2, "long duration pulse" ,"длинный импульс (определен на КП)"),
            new EnumDescriptor(3, 3,3, "persistent output" ,"255 сек"),
        };

        /// <summary>
        /// Null until set; the setters do not check the value against the option lists.
        /// </summary>
        private EnumDescriptor _type;
        private EnumDescriptor _state;
        private EnumDescriptor _time;


        public Encs3mEXViewModel _parentViewModel { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }

        public ObservableCollection<EncsDevice> DeviceList
        {
            get
            {
                return new ObservableCollection<EncsDevice>(
                    _parentViewModel.Devices.ListDevices.Where(
                        d => d.Parameters.Where(p => p.ParameterType == EncsParameterType.Tu).Where(p => p.Address != ushort.MaxValue).ToList().Count > 0).ToList());
            }
        }
        public EncsDevice Device
        {
            get
            {
                if (DeviceList.IndexOf(_device) >= 0)
                    return _device;
                else return null;
            }
            set
            {
                _device = value;
                OnPropertyChanged("Device");
                // Tu is notified as well because TuList depends on the selected device.
                OnPropertyChanged("Tu");
            }
        }

        public ObservableCollection<EncsParameterAddress> TuList
        {
            get
            {
                if (Device != null)
                    return new ObservableCollection<EncsParameterAddress>(Device.Parameters.Where(p => p.ParameterType == EncsParameterType.Tu).Where(p => p.Address != ushort.MaxValue).ToList());
                return null;
            }
        }
        public EncsParameterAddress Tu
        {
            get
            {
                if (TuList != null)
                {
                    if (TuList.IndexOf(_tu) >= 0)
                        return _tu;
                    else return null;
                }
                else return null;
            }
            set { _tu = value; OnPropertyChanged("Tu"); }
        }


        public ObservableCollection<EnumDescriptor> TypeList { get { return _typeList; } }
        public EnumDescriptor Type { get { return _type; } set { _type = value; OnPropertyChanged("Type"); } }

        public ObservableCollection<EnumDescriptor> StateList { get { return _stateList; } }
        public EnumDescriptor State { get { return _state; } set { _state = value; OnPropertyChanged("State"); } }

        public ObservableCollection<EnumDescriptor> TimeList { get { return _timeList; } }
        public EnumDescriptor Time { get { return _time; } set { _time = value; OnPropertyChanged("Time"); } }


        /// <summary>
        /// A plain value without change notification, so bindings do not see changes made in code.
        /// </summary>
        public ushort Timeout { get; set; }


        /// <summary>
        /// Same refresh as for TS entries, applied to the TU selection.
        /// </summary>
        public void UpdateDeviceList() { OnPropertyChanged("DeviceList"); OnPropertyChanged("Device"); OnPropertyChanged("Tu"); }


        public EncsTuAvr(Encs3mEXViewModel viewModel)
        {
            _parentViewModel = viewModel;
        }
    }
}
