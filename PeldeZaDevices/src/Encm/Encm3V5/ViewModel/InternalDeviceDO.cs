/*
 * Represents one DO of an internal device and the DI parameter it maps to. Unless a parameter is
 * set explicitly, the DO takes the DI at its own position within the last DI entries of the
 * channel addressing. A command lets the view re-read the DI list.
 */
using Connection;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class InternalDeviceDO : NotifyPropertyChanged
    {
        private Encm3V5ViewModel _viewModel;
        private InternalDevice _device;
        #region Свойства интерфейса
        /// <summary>
        /// DO получателя.
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        private ParameterAddress _parameter;
        public ParameterAddress Parameter
        {
            get
            {
                // With no explicit parameter, the DO at position i in ListParametersDO_DI maps to
                // the i-th of the last N DIs, where N is that list's count. Example: 10 DIs, 3 DOs
                // and index 1 make Skip(7) keep zero-based DIs 7 to 9, and DI 8 is returned. With
                // fewer DIs than DOs, Skip with a negative count keeps all of them, and positions
                // past the end return null. This DO must be in the list, since an index of -1
                // throws.
                if (_parameter == null)
                {
                    var lastDiParameters = ListParametesDI.Skip(ListParametesDI.Count - _device.ListParametersDO_DI.Count).ToList();
                    int parameterDoDiIndex = _device.ListParametersDO_DI.IndexOf(this);
                    if (parameterDoDiIndex >= lastDiParameters.Count)
                    {
                        return null;
                    }
                    return lastDiParameters[_device.ListParametersDO_DI.IndexOf(this)];
                }
                else
                {
                    return _parameter;
                }
            }
            set
            {
                _parameter = value;
            }
        }

        public virtual List<ParameterAddress> ListParametesDI
        {
            get
            {
                // Filtered afresh on each read, so bindings see changes only when they re-read the
                // property.
                return _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            }
        }

        /// <summary>
        /// Команда обновления списка DI.
        /// </summary>
        public DelegateCommand UpdateListParametesDICommand { get; set; }

        #endregion

        public InternalDeviceDO(string name, InternalDevice device, Encm3V5ViewModel viewModel)
        {
            Name = name;
            _viewModel = viewModel;
            _device = device;
            // Raising the change for ListParametesDI makes bindings fetch the recomputed list.
            UpdateListParametesDICommand = new DelegateCommand(a =>
            {
                OnPropertyChanged("ListParametesDI");
            });
        }
    }
}
