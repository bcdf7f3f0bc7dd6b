/*
 * Lets a user pick one Tu parameter of one device for an AVR entry and describe the command with a
 * type, a state, a time mode and a timeout. Device and Tu selection follow the same pattern as
 * TsAvr: DeviceList and TuList are rebuilt on every read, DeviceRef and Tu return their stored
 * choice only while it is still in those lists, and UpdateDeviceList re-announces them. Type,
 * State and Time are picked from fixed descriptor lists built for each instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class TuAvr : NotifyPropertyChanged
    {
        public EnmuViewModel _viewModel { get; set; }
        private Device _device;
        private ParameterAddress _tu;
        private EnumDescriptor _type;
        private EnumDescriptor _state;
        private EnumDescriptor _time;

        /// <summary>
        /// Each descriptor list is built per instance. The selected Type, State and Time start out
        /// null until a value is set.
        /// </summary>
        private ObservableCollection<EnumDescriptor> _typeList = new ObservableCollection<EnumDescriptor>() { new EnumDescriptor(0, 0, 0, "SC", "Single command"), new EnumDescriptor(1, 1, 1, "DC", "Double command") };
        private ObservableCollection<EnumDescriptor> _stateList = new ObservableCollection<EnumDescriptor>() { new EnumDescriptor(0, 0, 0, "OFF", "OFF"), new EnumDescriptor(1, 1, 1, "ON", "ON") };
        /// <summary>
        /// Time options run from 0 to 3, each with the same number in its first three fields.
        /// </summary>
        private ObservableCollection<EnumDescriptor> _timeList = new ObservableCollection<EnumDescriptor>() { new EnumDescriptor(0, 0, 0, "no additional definition", Localization.NoAdditionalDefinition),
                                                                                                             new EnumDescriptor(1, 1, 1, "short pulse duration", Localization.ShortPulseDuration),
                                                                                                             new EnumDescriptor(2, 2, 2, "long duration pulse", "длинный импульс (определен на КП)"),
                                                                                                             new EnumDescriptor(3, 3, 3, "persistent output", "255 сек")};

        public string Name { get; set; }
        public string Description { get; set; }
        public ObservableCollection<Device> DeviceList
        {
            // Keeps devices that have at least one Tu parameter whose AddressRtu is not 0xFFFF. A
            // device whose Tu parameters all carry 0xFFFF is left out, the same filter TuList
            // uses.
            get { return new ObservableCollection<Device>(_viewModel.Devices.ListDevices.Where<Device>(d => d.Parameters.Where<ParameterAddress>(p => p.ParameterType == ParameterTypeEnum.Tu).Where<ParameterAddress>(p => (p.AddressRtu != 0xFFFF)).ToList().Count > 0).ToList()); }
        }
        public Device DeviceRef
        {
            get
            {
                if (DeviceList.IndexOf(_device) >= 0)
                    return _device;
                else
                    return null;
            }
            set
            {
                // Changing the device re-announces TuList and Tu because both derive from
                // DeviceRef. The stored _tu stays and reads as null unless it is in the new list.
                _device = value;
                OnPropertyChanged("DeviceRef");
                OnPropertyChanged("TuList");
                OnPropertyChanged("Tu");
            }
        }

        public ObservableCollection<ParameterAddress> TuList
        {
            get
            {
                if (DeviceRef != null)
                    return new ObservableCollection<ParameterAddress>(DeviceRef.Parameters.Where<ParameterAddress>(p => p.ParameterType == ParameterTypeEnum.Tu).Where<ParameterAddress>(p => (p.AddressRtu != 0xFFFF)).ToList());
                else return null;
            }
        }

        public ParameterAddress Tu
        {
            get
            {
                if (TuList != null)
                {
                    // IndexOf searches a freshly built list each time, so the result follows the
                    // current device parameters.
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

        public ObservableCollection<EnumDescriptor> TypeList
        {
            get { return _typeList;}
        }
        public EnumDescriptor Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }
        public ObservableCollection<EnumDescriptor> StateList
        {
            get { return _stateList;}
        }
        public EnumDescriptor State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                OnPropertyChanged("State");
            }
        }
        public ObservableCollection<EnumDescriptor> TimeList
        {
            get { return _timeList;}
        }
        public EnumDescriptor Time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
                OnPropertyChanged("Time");
            }
        }
        /// <summary>
        /// Timeout is a plain auto-property and raises no change notification when set.
        /// </summary>
        public ushort Timeout { get; set; } 
  
        /// <summary>
        /// Call this after devices or their parameters change, so bound controls re-read the lists
        /// and drop a vanished selection.
        /// </summary>
        public void UpdateDeviceList()
        {
            OnPropertyChanged("DeviceList");
            OnPropertyChanged("DeviceRef");
            OnPropertyChanged("Tu");
        }

        public TuAvr(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
