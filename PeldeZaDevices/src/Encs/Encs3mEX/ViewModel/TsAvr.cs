using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// A TS input of the AVR: the device and signal, and how it joins the others (XOR, AND, OR).
    /// </summary>
    public class TsAvr : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public TsAvr(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Devices that have TS signals.
        /// </summary>
        public ObservableCollection<Device> DeviceList => new ObservableCollection<Device>(_viewModel.Devices.ListDevices.Where(d => d.Parameters.Any(p => p.ParameterType == ParameterTypeEnum.Ts)));

        private Device _device;
        public Device DeviceRef
        {
            get { return DeviceList.Contains(_device) ? _device : null; }
            set
            {
                _device = value;
                OnPropertyChanged(nameof(DeviceRef));
                OnPropertyChanged(nameof(TsList));
                OnPropertyChanged(nameof(Ts));
            }
        }

        public ObservableCollection<ParameterAddress> TsList => DeviceRef == null ? null : new ObservableCollection<ParameterAddress>(DeviceRef.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts));

        private ParameterAddress _ts;
        public ParameterAddress Ts
        {
            get { return TsList != null && TsList.Contains(_ts) ? _ts : null; }
            set
            {
                _ts = value;
                OnPropertyChanged(nameof(Ts));
            }
        }

        public bool LogicXor { get; set; }
        public bool LogicAnd { get; set; }
        public bool LogicOr { get; set; }

        /// <summary>
        /// The input takes part in the AVR logic.
        /// </summary>
        public bool LogicUse { get; set; }

        public void UpdateDeviceList()
        {
            OnPropertyChanged(nameof(DeviceList));
            OnPropertyChanged(nameof(DeviceRef));
            OnPropertyChanged(nameof(TsList));
            OnPropertyChanged(nameof(Ts));
        }
    }
}
