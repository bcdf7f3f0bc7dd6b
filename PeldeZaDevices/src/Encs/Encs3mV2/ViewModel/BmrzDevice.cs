using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// BMRZ relay polled over IEC 103.
    /// </summary>
    public class BmrzDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Bmrz; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.IEC103; }
        }

        public BmrzDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
        }

        private bool _requestTime;

        /// <summary>
        /// The device's time is requested with its data.
        /// </summary>
        public bool RequestTime
        {
            get { return _requestTime; }
            set { _requestTime = value; OnPropertyChanged(nameof(RequestTime)); }
        }

        private byte _synchronizationFunction;

        /// <summary>
        /// The IEC 103 function number used for time synchronisation.
        /// </summary>
        public byte SynchronizationFunction
        {
            get { return _synchronizationFunction; }
            set { _synchronizationFunction = value; OnPropertyChanged(nameof(SynchronizationFunction)); }
        }
    }
}
