using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Device polled over SNMP.
    /// </summary>
    public class SnmpDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Snmp; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.SNMP; }
        }

        public SnmpDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
        }

        public override bool IsTcpAvailable
        {
            get { return true; }
        }

        private bool _snmpVersion;

        /// <summary>
        /// SNMP version 2c instead of 1.
        /// </summary>
        public bool SnmpVersion
        {
            get { return _snmpVersion; }
            set { _snmpVersion = value; OnPropertyChanged(nameof(SnmpVersion)); }
        }

        private string _community;

        /// <summary>
        /// Community string sent with the requests (kept in the device's password bytes).
        /// </summary>
        public string Community
        {
            get { return _community; }
            set { _community = value; OnPropertyChanged(nameof(Community)); }
        }
    }
}
