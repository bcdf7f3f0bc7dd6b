/*
 * An IEC 103 ASDU for a device's Ts parameters, with type ids limited to 1 and 2. It starts with
 * one device-initialised Ts address in ListTs. UpdateNumTs totals the Ts addresses across the
 * device's Ts ASDUs and passes that total to the device.
 */
using Connection;
using PeldeZa.Devices.Enmu;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Iec103AsduTs : Iec103Asdu
    {
        private Iec103Device _device;
        private EnmuViewModel _viewModel;

        public string Name { get; set; }
        public ObservableCollection<Iec103ParameterAddress> ListTs { get; set; }

        public Iec103AsduTs(Iec103Device device, EnmuViewModel viewModel) : base()
        {
            _device = device;
            _viewModel = viewModel;
            ListAsduId = new List<byte>() { 1, 2 };
            ListTs = new ObservableCollection<Iec103ParameterAddress>();
            var p = new Iec103ParameterAddress(null, ParameterTypeEnum.Ts, this, _device, _viewModel);
            _device.ParameterInit(p);
            ListTs.Add(p);
        }

        public void UpdateNumTs()
        {
            byte numParameters = 0;
            foreach (var ts in _device.ListAsduTs)
            {
                // The total is held in a byte, so the sum wraps past 255; for example, 300
                // addresses give 44.
                numParameters += (byte)ts.ListTs.Count;
            }
            _device.UpdateDynamicParameters(numParameters, ParameterTypeEnum.Ts);
        }
    }
}
