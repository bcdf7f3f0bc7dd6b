/*
 * Ts ASDU offering ASDU types 1 and 2. It starts with one initialised Iec103ParameterAddressTs in
 * ListTs. UpdateNumTs totals the ListTs counts of all the device's Ts ASDUs and passes that total
 * to the device as its Ts count.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec103AsduTs : Iec103Asdu
    {
        private Iec103Device _device;
        private Encm3V5ViewModel _viewModel;

        public string Name
        {
            get;
            set;
        }

        public ObservableCollection<Iec103ParameterAddressTs> ListTs
        {
            get;
            set;
        }

        public Iec103AsduTs(Iec103Device device, Encm3V5ViewModel viewModel)
        {
            _device = device;
            _viewModel = viewModel;
            ListAsduId = new List<byte> { 1, 2 };
            ListTs = new ObservableCollection<Iec103ParameterAddressTs>();
            Iec103ParameterAddressTs changed = new Iec103ParameterAddressTs(null, this, _device, _viewModel);
            _device.ParameterInit(changed);
            ListTs.Add(changed);
        }

        /// <summary>
        /// Обновить количество ТС устройства по всем ASDU.
        /// </summary>
        public void UpdateNumTs()
        {
            byte numTs = 0;
            foreach (var ts in _device.ListAsduTs)
            {
                // Each count and the running total are held in a byte, so they must stay within
                // 255.
                numTs += (byte)ts.ListTs.Count;
            }
            _device.UpdateDynamicParameters(numTs, ParameterTypeEnum.Ts);
        }
    }
}
