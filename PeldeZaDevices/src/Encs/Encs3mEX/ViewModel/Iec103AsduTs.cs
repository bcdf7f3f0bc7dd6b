/*
 * An IEC 103 ASDU that holds Ts parameters, is limited to ASDU ids 1 and 2, and starts with one
 * parameter initialized by the owning device.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec103AsduTs : Iec103Asdu
    {
        private Iec103Device _device;
        private Encs3mEXViewModel _viewModel;

        public string Name { get; set; }

        public ObservableCollection<Iec103ParameterAddress> ListTs { get; set; }

        public Iec103AsduTs(Iec103Device device, Encs3mEXViewModel viewModel)
        {
            _device = device;
            _viewModel = viewModel;

            ListAsduId = new List<byte> { 0x01, 0x02 };

            ListTs = new ObservableCollection<Iec103ParameterAddress>();
            Iec103ParameterAddress parameter = new Iec103ParameterAddress(null, ParameterTypeEnum.Ts, this, _device, _viewModel);
            _device.ParameterInit(parameter);
            ListTs.Add(parameter);
        }

        /// <summary>
        /// Totals the Ts entries across all of the device's Ts ASDUs and passes that count to the
        /// device to resize its Ts parameters.
        /// </summary>
        public void UpdateNumTs()
        {
            byte num = 0;
            foreach (var ts in _device.ListAsduTs)
            {
                num += (byte)ts.ListTs.Count;
            }
            _device.UpdateDynamicParameters(num, ParameterTypeEnum.Ts);
        }
    }
}
