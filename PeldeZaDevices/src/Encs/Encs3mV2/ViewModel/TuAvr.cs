/*
 * Lets one TuAvr entry pick a device and one of its Tu parameters, along with command type, state,
 * time code and timeout. Only Tu parameters whose AddressRtu is not 0xFFFF count, both when
 * listing devices and when listing parameters. The lists are rebuilt on every read, and the
 * selected device and Tu are reported only while they still appear in them.
 */
using PeldeZa.Encs.Common;
using System.Collections.ObjectModel;
using System.Linq;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class TuAvr : NotifyPropertyChanged
    {
        public Encs3mV2ViewModel _viewModel { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ObservableCollection<Device> DeviceList
        {
            get
            {
                // A device whose Tu parameters all have AddressRtu 0xFFFF is left out.
                return new ObservableCollection<Device>(_viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Where(p => p.AddressRtu != 0xFFFF).ToList().Count > 0).ToList());
            }
        }

        Device _device;
        public Device DeviceRef
        {
            get
            {
                // A device that drops out of the list reads as null but stays stored, so it
                // returns if it qualifies again.
                if (DeviceList.IndexOf(_device) >= 0)
                    return _device;
                return null;
            }
            set
            {
                _device = value;

                // TuList and Tu are derived from the selected device, so both are re-announced.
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
                    return new ObservableCollection<ParameterAddress>(DeviceRef.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Where(p => p.AddressRtu != 0xFFFF).ToList());
                return null;
            }
        }

        ParameterAddress _tu;
        public ParameterAddress Tu
        {
            get
            {
                // Null with no device selected; otherwise only a Tu still present in the device's
                // filtered list is returned.
                if (TuList != null)
                {
                    if (TuList.IndexOf(_tu) >= 0)
                        return _tu;
                    return null;
                }
                return null;
            }
            set
            {
                _tu = value;

                OnPropertyChanged(nameof(Tu));
            }
        }

        /// <summary>
        /// Fixed choices built per instance; Type stays null until one is chosen.
        /// </summary>
        ObservableCollection<EnumDescriptor> _typeList = new ObservableCollection<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, "SC", "Single command"),
            new EnumDescriptor(1, 1, 1, "DC", "Double command")
        };
        public ObservableCollection<EnumDescriptor> TypeList
        {
            get
            {
                return _typeList;
            }
        }
        EnumDescriptor _type;
        public EnumDescriptor Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;

                OnPropertyChanged(nameof(Type));
            }
        }

        /// <summary>
        /// Fixed two-value state choices; State stays null until one is chosen.
        /// </summary>
        ObservableCollection<EnumDescriptor> _stateList = new ObservableCollection<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, "OFF", "OFF"),
            new EnumDescriptor(1, 1, 1, "ON", "ON")
        };
        public ObservableCollection<EnumDescriptor> StateList
        {
            get
            {
                return _stateList;
            }
        }
        EnumDescriptor _state;
        public EnumDescriptor State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;

                OnPropertyChanged(nameof(State));
            }
        }

        /// <summary>
        /// Four time choices with codes 0 to 3; Time stays null until one is chosen.
        /// </summary>
        ObservableCollection<EnumDescriptor> _timeList = new ObservableCollection<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, "no additional definition", Properties.Localization.NoAdditionalDefinition),
            new EnumDescriptor(1, 1, 1, "short pulse duration", Properties.Localization.ShortPulseDurationDescription),
            new EnumDescriptor(2, 2, 2, "long duration pulse", Properties.Localization.LongPulseDurationDescription),
            new EnumDescriptor(3, 3, 3, Properties.Localization.PersistentOutput, $"255 {Properties.Localization.UnitSec}")
        };
        public ObservableCollection<EnumDescriptor> TimeList
        {
            get
            {
                return _timeList;
            }
        }
        EnumDescriptor _time;
        public EnumDescriptor Time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;

                OnPropertyChanged(nameof(Time));
            }
        }

        /// <summary>
        /// Plain value with no change notification, so bindings are not told when code sets it.
        /// </summary>
        public ushort Timeout { get; set; }

        /// <summary>
        /// Call after devices or their parameters change so the device list and selections are
        /// re-read.
        /// </summary>
        public void UpdateDeviceList()
        {
            OnPropertyChanged("DeviceList");
            OnPropertyChanged("DeviceRef");
            OnPropertyChanged("Tu");
        }
        public TuAvr(Encs3mV2ViewModel viewModel) : base()
        {
            _viewModel = viewModel;
        }
    }
}
