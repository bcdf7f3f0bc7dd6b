using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// A TU command of the AVR: the device and command, single or double, the state it sets, the
    /// pulse duration and the timeout.
    /// </summary>
    public class TuAvr : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public TuAvr(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            TypeList = new ObservableCollection<EnumDescriptor>
            {
                new EnumDescriptor(0, 0, 0, "SC", "Single command"),
                new EnumDescriptor(1, 1, 1, "DC", "Double command")
            };
            StateList = new ObservableCollection<EnumDescriptor>
            {
                new EnumDescriptor(0, 0, 0, "OFF", "OFF"),
                new EnumDescriptor(1, 1, 1, "ON", "ON")
            };
            TimeList = new ObservableCollection<EnumDescriptor>
            {
                new EnumDescriptor(0, 0, 0, "no additional definition", Localization.NoAdditionalDefinition),
                new EnumDescriptor(1, 1, 1, "short pulse duration", Localization.ShortPulseDurationDescription),
                new EnumDescriptor(2, 2, 2, "long duration pulse", Localization.LongPulseDurationDescription),
                new EnumDescriptor(3, 3, 3, Localization.PersistentOutput, $"255 {Localization.UnitSec}")
            };
            Type = TypeList[0];
            State = StateList[0];
            Time = TimeList[0];
        }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Devices that have TU commands placed in the RTU table.
        /// </summary>
        public ObservableCollection<Device> DeviceList => new ObservableCollection<Device>(_viewModel.Devices.ListDevices.Where(d => d.Parameters.Any(p => p.ParameterType == ParameterTypeEnum.Tu && p.AddressRtu != 0xFFFF)));

        private Device _device;
        public Device DeviceRef
        {
            get { return DeviceList.Contains(_device) ? _device : null; }
            set
            {
                _device = value;
                OnPropertyChanged(nameof(DeviceRef));
                OnPropertyChanged(nameof(TuList));
                OnPropertyChanged(nameof(Tu));
            }
        }

        public ObservableCollection<ParameterAddress> TuList => DeviceRef == null ? null : new ObservableCollection<ParameterAddress>(DeviceRef.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu && p.AddressRtu != 0xFFFF));

        private ParameterAddress _tu;
        public ParameterAddress Tu
        {
            get { return TuList != null && TuList.Contains(_tu) ? _tu : null; }
            set
            {
                _tu = value;
                OnPropertyChanged(nameof(Tu));
            }
        }

        public ObservableCollection<EnumDescriptor> TypeList { get; }
        public EnumDescriptor Type { get; set; }

        public ObservableCollection<EnumDescriptor> StateList { get; }
        public EnumDescriptor State { get; set; }

        public ObservableCollection<EnumDescriptor> TimeList { get; }
        public EnumDescriptor Time { get; set; }

        public ushort Timeout { get; set; }

        public void UpdateDeviceList()
        {
            OnPropertyChanged(nameof(DeviceList));
            OnPropertyChanged(nameof(DeviceRef));
            OnPropertyChanged(nameof(TuList));
            OnPropertyChanged(nameof(Tu));
        }
    }
}
