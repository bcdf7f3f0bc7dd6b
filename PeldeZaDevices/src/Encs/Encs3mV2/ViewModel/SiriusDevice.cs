using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Sirius relay polled over IEC 103.
    /// </summary>
    public class SiriusDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Sirius; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.IEC103; }
        }

        public SiriusDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
        }

        private byte _registerOrder;

        /// <summary>
        /// Order of the registers of a two-register value.
        /// </summary>
        public byte RegisterOrder
        {
            get { return _registerOrder; }
            set { _registerOrder = value; OnPropertyChanged(nameof(RegisterOrder)); }
        }

        private ushort _synchAddress;

        /// <summary>
        /// Register the time synchronisation is written to.
        /// </summary>
        public ushort SynchAddress
        {
            get { return _synchAddress; }
            set { _synchAddress = value; OnPropertyChanged(nameof(SynchAddress)); }
        }

        private ushort _registerRpn;

        /// <summary>
        /// Register of the on-load tap changer position (RPN).
        /// </summary>
        public ushort RegisterRpn
        {
            get { return _registerRpn; }
            set { _registerRpn = value; OnPropertyChanged(nameof(RegisterRpn)); }
        }
    }
}
