using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// T54 (TCH54) meter polled over FT3.
    /// </summary>
    public class T54Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.T54; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        public T54Device(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            Parameter = new T54DeviceParameterAddressTi(Localization.Ti, ParameterTypeEnum.Ti, this, viewModel);
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                Parameter
            };
            Init();
        }

        /// <summary>
        /// The value the meter computes: its coefficient, type and the source parameter.
        /// </summary>
        public T54DeviceParameterAddressTi Parameter { get; set; }
    }
}
