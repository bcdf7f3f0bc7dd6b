/*
 * Lets one TsAvr entry pick a device that has Ts parameters and one of that device's Ts
 * parameters, plus several logic flags. The device and parameter lists are rebuilt from the view
 * model on every read. The selected device and Ts are reported only while they still appear in
 * those lists. UpdateDeviceList makes bindings re-read after the device set changes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class TsAvr : NotifyPropertyChanged
    {
        public Encs3mV2ViewModel _viewModel { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ObservableCollection<Device> DeviceList
        {
            get
            {
                // Builds a new collection on each read, keeping devices with at least one Ts
                // parameter.
                return new ObservableCollection<Device>(_viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0).ToList());
            }
        }

        Device _device;
        public Device DeviceRef
        {
            get
            {
                // A device that has left the list, or lost all its Ts parameters, reads as null
                // while the stored reference is kept, so it reappears if it qualifies again.
                if (DeviceList.IndexOf(_device) >= 0)
                    return _device;
                return null;
            }
            set
            {
                _device = value;

                // TsList and Ts depend on the selected device, so they are re-announced as well.
                OnPropertyChanged("DeviceRef");
                OnPropertyChanged("TsList");
                OnPropertyChanged("Ts");
            }
        }
        public ObservableCollection<ParameterAddress> TsList
        {
            get
            {
                if (DeviceRef != null)
                    return new ObservableCollection<ParameterAddress>(DeviceRef.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList());
                return null;
            }
        }

        ParameterAddress _ts;
        public ParameterAddress Ts
        {
            get
            {
                // Null when no device is selected; otherwise the stored Ts is returned only if it
                // belongs to the current device's Ts list.
                if (TsList != null)
                {
                    if (TsList.IndexOf(_ts) >= 0)
                        return _ts;
                    return null;
                }
                return null;
            }
            set
            {
                _ts = value;

                OnPropertyChanged(nameof(Ts));
            }
        }

        /// <summary>
        /// The logic flags are independent, and setting one does not clear the others.
        /// </summary>
        bool _logicXor;
        /// <summary>
        /// XOR-фильтрация
        /// </summary>
        public bool LogicXor
        {
            get
            {
                return _logicXor;
            }
            set
            {
                _logicXor = value;
                OnPropertyChanged(nameof(LogicXor));
            }
        }

        bool _logicAnd;
        /// <summary>
        /// AND-фильтрация
        /// </summary>
        public bool LogicAnd
        {
            get
            {
                return _logicAnd;
            }
            set
            {
                _logicAnd = value;
                OnPropertyChanged(nameof(LogicAnd));
            }
        }

        bool _logicOr;
        /// <summary>
        /// OR-фильтрация
        /// </summary>
        public bool LogicOr
        {
            get
            {
                return _logicOr;
            }
            set
            {
                _logicOr = value;
                OnPropertyChanged(nameof(LogicOr));
            }
        }

        bool _logicUse;
        public bool LogicUse
        {
            get
            {
                return _logicUse;
            }
            set
            {
                _logicUse = value;
                OnPropertyChanged(nameof(LogicUse));
            }
        }

        /// <summary>
        /// Call after devices or their parameters change so the derived list and selections are
        /// re-read.
        /// </summary>
        public void UpdateDeviceList()
        {
            OnPropertyChanged("DeviceList");
            OnPropertyChanged("DeviceRef");
            OnPropertyChanged("Ts");
        }

        public TsAvr(Encs3mV2ViewModel viewModel) : base()
        {
            _viewModel = viewModel;
        }
    }
}
