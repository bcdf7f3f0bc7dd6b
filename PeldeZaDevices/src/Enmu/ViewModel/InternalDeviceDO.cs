/*
 * Links one output entry of an internal DI device to a TS parameter from the view model's
 * addressing, either assigned explicitly or derived from the entry's position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class InternalDeviceDO : NotifyPropertyChanged
    {
        private EnmuViewModel _viewModel;
        private InternalDIDevice _device;
        public string Name { get; set; }
        private ParameterAddress _parameter;
        public ParameterAddress Parameter
        { 
            get
            {
                // An unassigned entry maps by position onto the last N TS parameters, where N is
                // the device's entry count. With 10 TS parameters and 3 entries, entry 1 gets the
                // ninth. With fewer TS parameters than entries, positions past the end fall
                // through and return null.
                if (_parameter == null)
                {
                    var listParametesDI = ListParametesDI.Skip(ListParametesDI.Count - _device.ListParametersDO_DI.Count).ToList();
                    var position = _device.ListParametersDO_DI.IndexOf(this);
                    if(position < listParametesDI.Count)
                        return listParametesDI[_device.ListParametersDO_DI.IndexOf(this)];
                }
                return _parameter;
            }
            set
            {
                _parameter = value;
            }
        }
        public virtual List<ParameterAddress> ListParametesDI => _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
        public DelegateCommand UpdateListParametesDICommand { get; set; }
        public InternalDeviceDO(string name, InternalDIDevice device, EnmuViewModel viewModel)
        {
            Name = name;
            _viewModel = viewModel;
            _device = device;

            // Raising the change makes bindings re-read ListParametesDI, which is rebuilt on every
            // read.
            UpdateListParametesDICommand = new DelegateCommand(a => OnPropertyChanged("ListParametesDI"));
        }

        public virtual void Copy(InternalDeviceDO parameter)
        {
        }
    }
}
