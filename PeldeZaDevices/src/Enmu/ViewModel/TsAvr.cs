/*
 * Lets a user pick one Ts parameter of one device for an AVR entry and set four logic flags.
 * DeviceList and TsList are rebuilt from the view model's devices on every read. DeviceRef and Ts
 * report their stored choice only while it is still found in those fresh lists, and otherwise
 * return null. Setting DeviceRef re-announces TsList and Ts, and UpdateDeviceList re-announces the
 * lists so that bindings drop selections whose device or parameter has gone.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class TsAvr : NotifyPropertyChanged
    {
        public EnmuViewModel _viewModel { get; set; }
        private Device _device;
        private ParameterAddress _ts;
        private bool _logicXor;
        private bool _logicAnd;
        private bool _logicOr;
        private bool _logicUse;


        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Returns a new collection on every read: the devices with at least one Ts parameter, in
        /// ListDevices order. A device with no Ts parameters is left out.
        /// </summary>
        public ObservableCollection<Device> DeviceList
        {
            get { return new ObservableCollection<Device>(_viewModel.Devices.ListDevices.Where<Device>(d => d.Parameters.Where<ParameterAddress>(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0).ToList()); }
        }
        public Device DeviceRef
        {
            get
            {
                // The stored device is kept even when it is no longer listed, so it shows again if
                // it returns to DeviceList.
                if (DeviceList.IndexOf(_device) >= 0)
                    return _device;
                else
                    return null;
            }
            set
            {
                _device = value;
                OnPropertyChanged("DeviceRef");
                // TsList and Ts are derived from DeviceRef, so they are announced too. The stored
                // _ts is not cleared and reads as null unless it belongs to the new device's Ts
                // list.
                OnPropertyChanged("TsList");
                OnPropertyChanged("Ts");
            }
        }

        public ObservableCollection<ParameterAddress> TsList
        {
            get
            {
                if (DeviceRef != null)
                    return new ObservableCollection<ParameterAddress>(DeviceRef.Parameters.Where<ParameterAddress>(p => p.ParameterType == ParameterTypeEnum.Ts).ToList());
                else return null;
            }
        }

        public ParameterAddress Ts
        {
            get
            {
                if (TsList!= null)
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

        /// <summary>
        /// The four flags are independent; setting one does not change the others.
        /// </summary>
        public bool LogicXor
        {
            get { return _logicXor; }
            set { _logicXor = value; OnPropertyChanged("LogicXor"); }
        }
        public bool LogicAnd
        {
            get { return _logicAnd; }
            set { _logicAnd = value; OnPropertyChanged("LogicAnd"); }
        }
        public bool LogicOr
        {
            get { return _logicOr; }
            set { _logicOr = value; OnPropertyChanged("LogicOr"); }
        }
        public bool LogicUse
        {
            get { return _logicUse; }
            set { _logicUse = value; OnPropertyChanged("LogicUse"); }
        }

        public void UpdateDeviceList()
        {
            OnPropertyChanged("DeviceList");
            OnPropertyChanged("DeviceRef");
            OnPropertyChanged("Ts");
        }

        public TsAvr(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
